/*
 * Unless globalResize is set, a touch release invokes methodToCall on control by name after
 * resizeTime seconds, plays the click sound and calls Resize.
 */
using UnityEngine;

public class Button : Touchable{
    public MonoBehaviour control;

    public string methodToCall;

    public override void OnTouchUp () {
        if (globalResize) {
            return;
        }
        control.Invoke(methodToCall,resizeTime);
        TouchButtonSound.instance.Play();
        Resize();
    }

}
