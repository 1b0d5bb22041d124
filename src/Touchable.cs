/*
 * Provides a base for tappable objects: empty touch handlers plus a press animation. Resize plays
 * a scale pulse over resizeTime and sets the shared globalResize flag, which an Invoke clears
 * after 1.5 × resizeTime.
 */
using UnityEngine;

public class Touchable : MonoBehaviour {
    private enum ResizeStage {shrink1, grow, shrink2};
    public static bool globalResize = false;
	private ResizeStage resizeStage;
    private Vector3 startSize;
    private bool resize = false;
    private float time = 0;
    private float onePartTime;
    protected float resizeDelta = 0.05f;
    protected float resizeTime = 0.3f;

    void Awake () {
    	startSize = gameObject.transform.localScale;
    	// The pulse is split into quarters, and this length is fixed in Awake, so later changes to
    	// resizeTime alter the flag delay but not the pulse timing.
    	onePartTime = resizeTime / 4;
    }
    protected void Resize () {
    	time = 0;
    	resize = true;
    	globalResize = true;
    	resizeStage = ResizeStage.shrink1;
    	Invoke("ResetGlobalResize", resizeTime * 1.5f);
    }
    void Update () {
        if (resize) {
            float scale = 1;
        	// With resizeDelta at 0.05, the scale shrinks to 0.95 over one quarter, grows to 1.05
        	// over the next two, and returns to 1 over the last.
        	if (time < onePartTime) {
        		scale = 1 - (time / (onePartTime)) * resizeDelta;
        		
        	} else if (time < onePartTime * 3) {
        		scale = 1 - resizeDelta + ((time - onePartTime) / (onePartTime)) * resizeDelta;
        		
        	} else if (time < onePartTime * 4) {
        		scale = 1 + resizeDelta - ((time - 3 * onePartTime) / (onePartTime)) * resizeDelta;
        		
        	} else {
        		scale = 1;
        		resize = false;
        	}
        	gameObject.transform.localScale = startSize * scale;
        	time += Time.deltaTime;
        }
    }
    private void ResetGlobalResize () {
    	globalResize = false;
    }
    public virtual void OnTouchDown (Vector2 touchPosition){}
    public virtual void OnTouchUp () {}
    public virtual void OnTouchDrag (Vector2 touchPosition) {}
}
