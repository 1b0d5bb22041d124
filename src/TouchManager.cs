/*
 * Routes touches to Touchable objects, one at a time. With nothing held, it raycasts each touch
 * from this camera and gives touch-down to the first Touchable hit, remembering that finger. After
 * that it sends drag events while the finger stays down, and touch-up on the first frame the
 * finger is gone.
 */
using UnityEngine;

[RequireComponent (typeof (Camera))]
public class TouchManager : MonoBehaviour {
    public static TouchManager instance;
    private Camera interfaceCamera;
    private Touchable buttonPressed;
    private int fingerID;
    void Awake() {
        instance = this;
        interfaceCamera = GetComponent<Camera>();
    }
    void Update() {
        if (buttonPressed == null){
            for (int i=0; i<Input.touchCount; i++){
                Ray touchRay = interfaceCamera.ScreenPointToRay(Input.touches[i].position);
                RaycastHit hit;
                // The mask 1 << layer limits hits to colliders on this camera object's layer,
                // within 300 units.
                if (Physics.Raycast(touchRay, out hit, 300, 1 << gameObject.layer)){
                    Touchable touchable = hit.collider.gameObject.GetComponent<Touchable>();
                    if (touchable != null){
                        touchable.OnTouchDown(Input.touches[i].position);
                        buttonPressed = touchable;
                        fingerID = Input.touches[i].fingerId;
                        break;
                    }
                }
            }
        } else {
            // Other fingers are ignored until the held finger lifts.
            bool foundButton = false;
            for (int i=0; i<Input.touchCount; i++){
                if (fingerID == Input.touches[i].fingerId){
                    foundButton = true;
                    buttonPressed.OnTouchDrag(Input.touches[i].position);
                    break;
                }
            }
            if (!foundButton){
                buttonPressed.OnTouchUp();
                buttonPressed = null;
            }
        }
    }
    public Camera GetInterfaceCamera() {return interfaceCamera;}
}
