/*
 * A tap invokes the named method on the target behaviour, then plays the click sound.
 */
using UnityEngine;

public class TierButton : Touchable {
	public MonoBehaviour control;
	public string methodToCall;
	public override void OnTouchUp () {
		control.Invoke(methodToCall, 0);
		TouchButtonSound.instance.Play();
    }
}
