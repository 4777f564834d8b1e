/// <summary>
/// Boosters chosen before a level, numbered 0 to 2 in declaration order.
/// </summary>
public enum PreBooster
{
    GENERIC_BOMB_BREAKER = 0,
    PLUS_EXTRA_MOVES,
    RAINBOW,
}
