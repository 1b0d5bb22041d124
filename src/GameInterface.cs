/*
 * Runs the in-level HUD as a scene singleton. It starts the wave manager or the tutorial, and
 * shows the enemy count, grenade and gun progress, flash and blood. It also handles pause, win,
 * loss and the return to the menu. Escape calls whatever BackAction holds: Pause at first, later
 * replaced by result windows. Win and Loose both set Global.gameOver, stop shooting, fade out over
 * 2 s and open their window through Invoke after the same 2 s.
 */
using System.Collections;
using UnityEngine;

public class GameInterface : MonoBehaviour 
{
	public static GameInterface instance;

	//UI
	public TextMesh grenadeTimeText;
	public TextMesh gunClipSizeText;
	public TextMesh enemyLeft;
	public TextMesh loadingText;

	public SpriteRenderer grenadeCircle;
	public SpriteRenderer gunCircle;

	public BarController healthBar;
	public BarController armorBar;

	public GameObject winWindow;
	public GameObject looseWindowNormal;
	public GameObject looseWindowSurvival;
	public GameObject pauseWindow;
	public GameObject loadingWindow;
	public GameObject tutorial;

	public BloodController leftBlood;
	public BloodController rightBlood;

	public System.Action BackAction;

	public Renderer flashRenderer;
	public Renderer sandbaxRenderer;
	public float flashTime;
	public GrenadeEffect grenadeEffect;
	public int currLv;
	public FadeController fadeController;

	private float time;
	private float flashAlpha;
	private bool flash;
	private AudioSource audioSource;

	void Awake()
	{
		instance = this;
		BackAction = Pause;
		audioSource = GetComponent<AudioSource>();
		// The music volume preference defaults to 0.5 and is scaled by a quarter, so the default
		// plays at 0.125.
		audioSource.volume = PlayerPrefs.GetFloat(Global.PlayerPrefsName.musicVolume, 0.5f) * 0.25f;
	}
	
	void Start () 
	{
		Touchable.globalResize = false;
		Global.pause = false;

		// The tutorial preference becomes 1 when the tutorial ends; until then the tutorial object
		// is shown, and it spawns the wave manager itself.
		if(PlayerPrefs.GetInt(Global.PlayerPrefsName.tutorial, 0) == 1)
		{
			string path = "Prefabs/WaveManagers/WaveManager";
			if(!Global.survival)
			{
				// Wave manager prefabs are numbered from 1, so level index 0 loads WaveManager1;
				// survival always uses WaveManager31.
				path += (Global.currentLevelIndex + 1).ToString();
			}
			else
			{
				path += (31).ToString();
			}
			GameObject.Instantiate(Resources.Load<GameObject>(path));
		}
		else
		{
			tutorial.SetActive(true);
		}

		// Remembers the flash material's authored alpha as the peak the flash fades down from in
		// Update.
		flashAlpha = flashRenderer.material.color.a;

		if(Global.survival)
		{
			enemyLeft.gameObject.SetActive(false);
		}
		else
		{
			UpdateEnemyLeft();
		}
		
		// Ads stay unavailable during play and are allowed again when a win or loss window opens.
		Global.adAvailable = false;
		AdManager.instance.showInGame = true;

		fadeController.Fade(true, 2f);

		// Unlike the lighting setup, survival does not force the first band here; the colour
		// follows the level index alone.
		if(Global.currentLevelIndex < 10)
		{
			sandbaxRenderer.material.color = new Color(255f / 255f, 212f / 255f, 158f / 255f);
		}
		else if(Global.currentLevelIndex < 20)
		{
			sandbaxRenderer.material.color = new Color(101f / 255f, 96f / 255f, 89f / 255f);
		}
		else
		{
			sandbaxRenderer.material.color = new Color(109f / 255f, 125f / 255f, 133f / 255f);
		}
	}

	/// <summary>
	/// Toggles instead of setting, so each call flips the window, the global flag and audio
	/// together, and then passes the new state to every listed enemy and the gun.
	/// </summary>
	void Pause()
	{
		pauseWindow.SetActive(!pauseWindow.activeSelf);
		Global.pause = !Global.pause;
		AudioListener.pause = !AudioListener.pause;
		if(WavesController.instance != null)
		{
			for(int i = 0; i < WavesController.instance.enemyList.Count; i++)
			{
				GameObject enemy = (GameObject)WavesController.instance.enemyList[i];
				enemy.GetComponent<EnemyController>().Pause(Global.pause);
			}
		}
		GunController.instance.Pause(Global.pause);
	}
	
	/// <summary>
	/// On resume, audio is muted again if the game was paused, so the pause survives the app coming
	/// back from the background.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if(!pause)
		{
			if(Global.pause)
			{
				AudioListener.pause = true;
			}
		}
	}

	/// <summary>
	/// Restores normal time scale before leaving, and sets gameModeFirst in survival or mapFirst
	/// otherwise for the menu scene to read.
	/// </summary>
	public void Menu()
	{
		Time.timeScale = 1f;
		Global.gameOver = true;
		if(Global.survival)
		{
			Global.gameModeFirst = true;
		}
		else
		{
			Global.mapFirst = true;
		}
		// The loading coroutine runs alongside the asynchronous load and keeps animating until
		// Global.loaderDone is set.
		Application.LoadLevelAsync("menu");
		StartCoroutine(Loading());
	}

	public void Win()
	{
		Global.gameOver = true;
		GunController.instance.StopShooting();
		fadeController.Fade(false, 2);
		// The 2 s delay matches the fade-out duration, so the window opens as the fade finishes.
		Invoke("OpenWinWindow", 2f);
	}

	private void OpenWinWindow()
	{
		Global.adAvailable = true;
		winWindow.SetActive(true);
	}

	/// <summary>
	/// Does nothing when the label or the wave controller does not exist.
	/// </summary>
	public void UpdateEnemyLeft()
	{
		if(enemyLeft == null || WavesController.instance == null)
		{
			return;
		}
		enemyLeft.text = LanguageData.GetText("Enemy left:");
		enemyLeft.text += " ";
		enemyLeft.text += WavesController.instance.GetEnemyLeftCount();
	}

	public void Loose()
	{
		Global.gameOver = true;
		GunController.instance.StopShooting();
		fadeController.Fade(false, 2);
		Invoke("OpenLooseWindow", 2f);
	}

	private void OpenLooseWindow()
	{
		Global.adAvailable = true;
		if(!Global.survival)
		{
			looseWindowNormal.SetActive(true);
		}
		else
		{
			looseWindowSurvival.SetActive(true);
		}
		//Destroy all enemy
		for(int i = 0; i < WavesController.instance.enemyList.Count; i++)
		{
			// Remaining enemies are destroyed only after the loss window has been shown.
			Destroy((GameObject)WavesController.instance.enemyList[i], 0f);
		}
	}

	public IEnumerator Loading()
	{
		winWindow.SetActive(false);
		looseWindowNormal.SetActive(false);
		looseWindowSurvival.SetActive(false);
		pauseWindow.SetActive(false);
		loadingWindow.SetActive(true);
		int count = 0;
		while(!Global.loaderDone)
		{
			loadingText.text = LanguageData.GetText("LOADING");
			// count % 3 runs 0 to 2, so the label cycles through one, two and three dots every
			// 0.35 s.
			for(int i = 0; i <= count % 3; i++)
			{
				loadingText.text += ".";
			}
			count++;
			yield return new WaitForSeconds(0.35f);
		}
	}

	public void SetGrenadeProgress(float value, int time)
	{
		// value goes into the x component of the material's _ColorThresholds vector; the other
		// three stay at 1.
		grenadeCircle.material.SetVector("_ColorThresholds", new Vector4(value, 1f, 1f, 1f));
		grenadeTimeText.text = time.ToString();
		// Shows whole seconds with a " s." suffix, e.g. 3 gives "3 s.".
		grenadeTimeText.text += " s.";
	}

	public void SetGunProgress(float value, int clipSize)
	{
		gunCircle.material.SetVector("_ColorThresholds", new Vector4(value, 1f, 1f, 1f));
		gunClipSizeText.text = clipSize.ToString();
	}

	void Update()
	{
		// Escape is read before the pause check, so it still works while paused, for example to
		// unpause.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(BackAction != null)
			{
				BackAction();
			}
		}

		if(Global.pause)
		{
			return;
		}

		if(flash)
		{
			Color color = flashRenderer.material.color;
			// Alpha falls linearly from flashAlpha to 0 as time counts down; with flashTime 1 and
			// flashAlpha 0.8, after 0.5 s it is 0.4. The countdown stops while paused.
			color.a = (time / flashTime) * flashAlpha;
			flashRenderer.material.color = color;
			time -= Time.deltaTime;
			if(time < 0f)
			{
				flashRenderer.gameObject.SetActive(false);
				flash = false;
			}
		}
	}

	/// <summary>
	/// Resets the countdown, so a grenade during a running flash restarts it at full strength.
	/// </summary>
	public void FlashGrenade()
	{
		flash = true;
		time = flashTime;
		flashRenderer.gameObject.SetActive(true);
	}

	public void ShowBlood(bool left)
	{
		if(left)
		{
			leftBlood.Show();
		}
		else
		{
			rightBlood.Show();
		}
	}
}
