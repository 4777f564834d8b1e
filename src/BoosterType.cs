/// <summary>
/// Four in-game boosters, each pinned to an explicit integer value that does not follow declaration
/// order.
/// </summary>
public enum BoosterType
{
    COLUMNANDROW_BREAKER = 28,
    SINGLE_BLOCK_BREAKER = 24,
    SWAP_ANYWHERE = 26,
    COLOR_BREAKER = 25,
}
