/*
 * Drives a stage-select button that shows a locked, done or active look. A tap on the active stage
 * starts play, a tap on an available one asks the StagesController to select it, and a tap on a
 * locked one only plays the click sound.
 */
using UnityEngine;

public class StageButton : Touchable {
	private StageButtonType type;
	public GameObject locked;
	public GameObject done;
	public GameObject active;
	public TextMesh numberText;
	public int stage = 0;
	public StagesController stagesController;
	public bool final = false;
	
	public enum StageButtonType {locked, available, active};
	
	public void SetType (StageButtonType buttonType) {
		type = buttonType;
		switch (type) {
		case StageButtonType.locked:
			locked.SetActive(true);
			done.SetActive(false);
			active.SetActive(false);
			numberText.gameObject.SetActive(false);
			break;
		case StageButtonType.available:
			locked.SetActive(false);
			done.SetActive(true);
			active.SetActive(false);
			numberText.gameObject.SetActive(true);
			// On the final stage, the number turns black on the done look and white on the active
			// look.
			if (final) {
				numberText.color = Color.black;
			}
			break;
		case StageButtonType.active:
			locked.SetActive(false);
			done.SetActive(false);
			active.SetActive(true);
			numberText.gameObject.SetActive(true);
			if (final) {
				numberText.color = Color.white;
			}
			break;
		}
	}
	public void SetNumber (int value) {
		numberText.text = value.ToString();
	}
	public override void OnTouchUp () {
		if (type == StageButtonType.active) {
			stagesController.Play();
		} else if (type == StageButtonType.available) {
			stagesController.SetStageButton(stage);
		}
		TouchButtonSound.instance.Play();
	} 
}
