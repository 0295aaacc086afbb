/*
 * A dialog with no behaviour of its own; creation and disposal do nothing.
 */
using UnityEngine;

public class SpeciesInstructions : DialogBase {

    protected override void OnCreate()
    {
        
    }

    protected override void OnDispose()
    {
        
    }
}
