using UnityEngine;

/// <summary>
/// Contract for a secondary layer on a Tile, with color, level, an OnTop flag, its GameObject and
/// an execute step returning bool.
/// </summary>
public interface ISecondProperty {

    PropertyColor color { get; set; }
    int level { get; set; }
    void setInfo();
    bool OnExecute(Tile _tile);
    GameObject gameobject { get; }
    void GC();
    bool OnTop { get; set; } 

}
