/*
 * Button whose tap only fires after SetActive(true), which also shows every activeObjects entry
 * and hides every noActiveObjects entry (SetActive(false) does the reverse).
 */
using UnityEngine;

public class ActiveButton : Button {
	public GameObject[] activeObjects;
    public GameObject[] noActiveObjects;
    bool buttonActive;

    public TextMesh textMesh;

	public void SetActive(bool value) {
		buttonActive = value;
        for (int i = 0; i < activeObjects.Length; i++) {
            activeObjects[i].SetActive(value);
        }
        for (int i = 0; i < noActiveObjects.Length; i++) {
            noActiveObjects[i].SetActive(!value);
        }
	}

	/// <summary>
	/// Gated by buttonActive instead of the base class's globalResize check.
	/// </summary>
	public override void OnTouchUp () {
		if ( buttonActive ) {
			control.Invoke(methodToCall,resizeTime);
            TouchButtonSound.instance.Play();
            Resize();
		}
	}

	public bool IsActive () {
		return buttonActive;
	}

    public void SetText(string text) {
        textMesh.text = text;
    }
}
