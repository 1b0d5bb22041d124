/*
 * Acts as a Slider's knob: touch-down starts dragging, drag follows the finger in x only, and
 * touch-up commits the value.
 */
using UnityEngine;

public class SliderButton : Touchable {
	public Slider slider;
	public override void OnTouchDown(Vector2 touchPosition) {
		slider.dragging = true;
	}
	public override void OnTouchUp () {
		slider.SetNewValue();
    }
    public override void OnTouchDrag(Vector2 touchPosition) {
    	Vector3 newPostion = TouchManager.instance.GetInterfaceCamera().ScreenToWorldPoint(touchPosition);
    	transform.position = new Vector3(newPostion.x, transform.position.y, transform.position.z);
    }
}
