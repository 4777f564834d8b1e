/// <summary>
/// Contract for a booster: locking and unlocking, selection, checking whether it can be used,
/// applying it to a Tile and signalling completion.
/// </summary>
public interface IBooster
{
    void Unlock();
    void Lock();
    void UpdateInfo();
    void Active(Tile _tile);
    bool isActiveable();
    void Selected();
    void Unselect();
    void ActiveComplete();
}
