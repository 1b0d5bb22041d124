/*
 * Steps through the tutorial objects one at a time, moving on with a tap or when maxTimeForTape
 * runs out. The first five steps get matching localized captions. After the last object it stores
 * the tutorial-done preference. One second later it hides itself, clears the pause flag and spawns
 * the wave manager, as GameInterface does when the tutorial is already done.
 */
using UnityEngine;

public class TutorialController : Touchable 
{
	/// <summary>
	/// Starts at -1, so the first NextStep shows object 0 without hiding anything.
	/// </summary>
	private int tutorialStep = -1;
	
	public GameObject[] tutorialObjects;

	private float stepTime;

	public float maxTimeForTape;

	public TextMesh tutorialText;

	private bool end;

	void Start()
	{
		NextStep();
	}

	void Update()
	{
		if(Global.pause)
		{
			return;
		}

		// The step timer is frozen while paused.
		stepTime -= Time.deltaTime;
		if(stepTime <= 0f && !end)
		{
			NextStep();
		}
	}
	
	public void NextStep()
	{
		if(tutorialStep >= 0)
		{
			tutorialObjects[tutorialStep].SetActive(false);
		}
		tutorialStep++;
		if(tutorialStep < tutorialObjects.Length)
		{
			tutorialObjects[tutorialStep].SetActive(true);
			// Steps past 4 keep the previous caption.
			if(tutorialStep == 0)
			{
				tutorialText.text = LanguageData.GetText("STAMINA: if you waste it,");
				tutorialText.text += "\n";
				tutorialText.text += LanguageData.GetText("you will lose");
			}
			else if(tutorialStep == 1)
			{
				tutorialText.text = LanguageData.GetText("RADAR: it shows");
				tutorialText.text += "\n";
				tutorialText.text += LanguageData.GetText("your enemies");
			}
			else if(tutorialStep == 2)
			{
				tutorialText.text = LanguageData.GetText("Swipe to look around");
			}
			else if(tutorialStep == 3)
			{
				tutorialText.text = LanguageData.GetText("Tap to shoot,");
				tutorialText.text += "\n";
				tutorialText.text += LanguageData.GetText("hold to autofire");
			}
			else if(tutorialStep == 4)
			{
				tutorialText.text = LanguageData.GetText("Tap to use grenade");
			}
			
			// Each step gets the full maxTimeForTape, whether it was reached by a tap or a
			// timeout.
			stepTime = maxTimeForTape;
		}
		else
		{
			End();
		}
	}

	void End()
	{
		Invoke("EndTutorial", 1f);
		PlayerPrefs.SetInt(Global.PlayerPrefsName.tutorial, 1);
		// Also stops the timer in Update from calling NextStep during the one-second wait.
		end = true;
	}

	/// <summary>
	/// Touches after end are ignored while the 1 second wait runs.
	/// </summary>
	public override void OnTouchDown(Vector2 pos)
	{
		if(!end)
		{
			NextStep();
		}
	}

	void EndTutorial()
	{
		gameObject.SetActive(false);
		Global.pause = false;
		// Same numbering as GameInterface.Start: level index + 1, or 31 in survival.
		string path = "Prefabs/WaveManagers/WaveManager";
		if(!Global.survival)
		{
			path += (Global.currentLevelIndex + 1).ToString();
		}
		else
		{
			path += (31).ToString();
		}
		GameObject.Instantiate(Resources.Load<GameObject>(path));
	}
}
