/*
 * Drives a draggable settings slider for music volume, sound volume or look sensitivity. Start
 * measures the black bar's world-space ends and places the knob from the saved PlayerPrefs value.
 * While dragging, Update clamps the knob to the bar and stretches the green bar behind it.
 * SetNewValue, called when the touch ends, turns the knob position into the setting and stores it.
 */
using UnityEngine;

public class Slider : MonoBehaviour {
	public GameObject blackBar;
	public GameObject greenBar;
	public GameObject sliderButton;
	public TextMesh valueText;
	public SliderMode sliderMode;
	/// <summary>
	/// The knob's touch-down handler sets this true, and Update clamps and redraws only while it is
	/// set.
	/// </summary>
	[System.NonSerialized]public bool dragging = false;
	private float xMin, xMax;
	private Vector3 greenBarStartScale;
	/// <summary>
	/// SetNewValue snaps fractions below this to zero, so a knob near the left end gives silence
	/// rather than a faint volume.
	/// </summary>
	private const float minValue = 0.05f;
	
	public enum SliderMode {music, sound, sensitivity};
	
	void Start () {
		// The bar's ends in world x are its centre minus and plus half the renderer's bounds
		// width.
		xMin = blackBar.transform.position.x - blackBar.GetComponent<Renderer>().bounds.size.x / 2;
		xMax = blackBar.transform.position.x + blackBar.GetComponent<Renderer>().bounds.size.x / 2;
		greenBarStartScale = greenBar.transform.localScale;
		UpdateSlider();
	}
	void Update () {
		if (dragging) {
			if (sliderButton.transform.position.x < xMin) {
				sliderButton.transform.position = new Vector3(xMin, sliderButton.transform.position.y, sliderButton.transform.position.z);
			} else if (sliderButton.transform.position.x > xMax) {
				sliderButton.transform.position = new Vector3(xMax, sliderButton.transform.position.y, sliderButton.transform.position.z);
			}
			if (sliderMode == SliderMode.sensitivity) {
				UpdateTextValue(Global.maxLookSensitive);
			}
			UpdateGreenSlider();
		}
	}
	public void SetNewValue () {
		float xLength = xMax - xMin;
		// This is the fraction along the bar, from 0 to 1; for example, a knob at xMin plus 0.3 of
		// the length gives 0.3.
		float xPosition = (sliderButton.transform.position.x - xMin) / xLength;
		if (xPosition < minValue) {
			xPosition = 0;
		}
		if (sliderMode == SliderMode.music) {
			PlayerPrefs.SetFloat(Global.PlayerPrefsName.musicVolume, xPosition);
			MenuController.instance.SetMusicVolume(xPosition);
		} else if (sliderMode == SliderMode.sound) {
			PlayerPrefs.SetFloat(Global.PlayerPrefsName.soundVolume, xPosition);
			TouchButtonSound.instance.SetVolume(xPosition);
		} else if (sliderMode == SliderMode.sensitivity) {
			int intVal;
			// Sensitivity is saved from the displayed text, which UpdateTextValue keeps between 1
			// and the maximum during a drag.
			int.TryParse(valueText.text, out intVal);
			PlayerPrefs.SetInt(Global.PlayerPrefsName.lookSensitive, intVal);
		}
	}
	private void UpdateSlider () {
		float xValue = xMin;
		if (sliderMode == SliderMode.music) {
			xValue += (xMax - xMin) * PlayerPrefs.GetFloat(Global.PlayerPrefsName.musicVolume, 0.5f);
		} else if (sliderMode == SliderMode.sound) {
			xValue += (xMax - xMin) * PlayerPrefs.GetFloat(Global.PlayerPrefsName.soundVolume, 0.5f);
		} else if (sliderMode == SliderMode.sensitivity) {
			// The default is half the maximum, using integer division; for example, a saved 5 with
			// a maximum of 10 gives a percent of 0.5 and puts the knob at the bar's midpoint.
			int savedValue = PlayerPrefs.GetInt(Global.PlayerPrefsName.lookSensitive, Global.maxLookSensitive / 2);
			float percent = (float)savedValue / Global.maxLookSensitive;
			xValue += (xMax - xMin) * percent;
			valueText.text = savedValue.ToString();
		}
		Vector3 targetSize = sliderButton.transform.position;
		targetSize.x = xValue;
		sliderButton.transform.position = targetSize;
		UpdateGreenSlider();
	}
	private void UpdateGreenSlider () {
		// The green bar's x scale follows progress, and its centre is set halfway along the filled
		// length from xMin, so it grows out from the bar's left end.
		float progress = (sliderButton.transform.position.x - xMin) / (xMax - xMin);
		greenBar.transform.localScale = new Vector3(greenBarStartScale.x * progress, greenBarStartScale.y, greenBarStartScale.z);
		greenBar.transform.position = new Vector3(xMin + (xMax - xMin) * progress * 0.5f, greenBar.transform.position.y, greenBar.transform.position.z);
	}
	private void UpdateTextValue (int maxValue) {
		float progress = (sliderButton.transform.position.x - xMin) / (xMax - xMin);
		progress *= Global.maxLookSensitive;
		// Rounds to the nearest step, so a knob left where UpdateSlider put a saved value reads that
		// value again; the far left reads 1, not 0, and the cap keeps the far right at the maximum.
		int result = (int)(progress + 0.5f);
		if (result < 1) {
			result = 1;
		}
		if (result > maxValue) {
			result = maxValue;
		}
		valueText.text = result.ToString();
	}
}
