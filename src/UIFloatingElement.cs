/*
 * Shifts a UI element's local x once on Awake to match Device.UIRange, then removes this
 * component.
 */
using UnityEngine;

public class UIFloatingElement : MonoBehaviour {
	public enum UIFloatSide{Left, Right}
	public enum UIFloatType{Relative, Proportional}
	public Camera cam;
	public UIFloatSide side;
	public UIFloatType type;
	private float designLimit = 1.3333334f;
    void Awake () {
    	AdjustPosition();
    }
    public void AdjustPosition () {
    	var newPosition = transform.localPosition;
    	
    	if (cam == null) {
    		cam = Camera.main;
    	}
    	if (type == UIFloatType.Relative) {
    		float koeff = (side == UIFloatSide.Left) ? -1 : 1;
    		float offset = Device.UIRange * koeff;
    		// For Relative, the shift is (UIRange − designLimit) × orthographicSize, outward on
    		// the right side and mirrored on the left.
    		newPosition.x = transform.localPosition.x + (-designLimit * koeff + offset) * cam.orthographicSize;
    	} else {
    		// For Proportional, x is scaled by UIRange / designLimit.
    		newPosition.x = (transform.localPosition.x / designLimit) * Device.UIRange;
    	}
    	transform.localPosition = newPosition;
    	Destroy(this);
    }
}
