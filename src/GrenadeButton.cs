/*
 * Invokes methodToCall on control by name at once on touch down, with no sound or resize.
 */
using UnityEngine;

public class GrenadeButton : Touchable {
    public MonoBehaviour control;
    public string methodToCall;
    public override void OnTouchDown(Vector2 touchPosition) {
        control.Invoke(methodToCall,0);
    }
}
