/*
 * A SecondProperty subtype whose GC override destroys the inherited gameobject.
 */
using UnityEngine;

public class BQPanel2ndProperty : SecondProperty {
    public BQPanel2ndProperty() { 
    }
    public override void GC()
    {
        Destroy(gameobject);
    }
}
