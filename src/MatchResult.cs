/*
 * Outcome of a match check; FALSE is 0, so the default means no match, followed by TRUE and match
 * shapes by size.
 */
using UnityEngine;

public enum MatchResult
{
    FALSE = 0,
    TRUE,
    MATCH3,
    MATCH4CUBE,
    MATCH4ROW,
    MATCH4COLLUM,
    MATCH5SAME,
    MATCH5OTHER,
    MATCHMORE,
}
