using UnityEngine;

/// <summary>
/// Stages pane: one button per level and an offer button. Stages up to the saved progress can be
/// chosen; the selected one starts its level when tapped again.
/// </summary>
public class StagesController : MonoBehaviour {
	public StageButton[] stageButtons;
	public PurchaseButton purchaseButton;
	public GameObject purchaseText;
	private int selectedStage;
	
	void Start () {
		for (int i = 0; i < stageButtons.Length; i++) {
			stageButtons[i].stage = i;
			stageButtons[i].stagesController = this;
			stageButtons[i].final = (i == stageButtons.Length - 1);
			stageButtons[i].SetNumber(i + 1);
		}
		// The saved level counts the levels won, so it is also the index of the next one to play;
		// once all are won the last stays selected.
		SetStageButton(Mathf.Min(GetSavedLevel(), stageButtons.Length - 1));
	}
	int GetSavedLevel () {
		return Mathf.Max(PlayerPrefs.GetInt(Global.PlayerPrefsName.level, 0), 0);
	}
	public void SetStageButton (int stage) {
		selectedStage = stage;
		int savedLevel = GetSavedLevel();
		for (int i = 0; i < stageButtons.Length; i++) {
			if (i == selectedStage) {
				stageButtons[i].SetType(StageButton.StageButtonType.active);
			} else if (i <= savedLevel) {
				stageButtons[i].SetType(StageButton.StageButtonType.available);
			} else {
				stageButtons[i].SetType(StageButton.StageButtonType.locked);
			}
		}
	}
	public void Play () {
		Global.currentLevelIndex = selectedStage;
		Global.survival = false;
		MenuController.instance.LoadScene(ResultWindow.SceneName(selectedStage));
	}
	public void SetPurchaseButtons () {
		ResultWindow.SetPurchaseButtons(purchaseButton, purchaseText);
	}
	// Reached by name from the offer button.
	void Buy () {
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			MenuController.instance.ShowNoInternetPopup();
			return;
		}
		ShopManager.instace.purchaseAction = PurchasePrize;
		ShopManager.instace.Buy(purchaseButton.GetPurchaseType());
	}
	void PurchasePrize (ShopManager.PurchaseType type) {
		SetPurchaseButtons();
		MenuController.instance.ShowBoughtPopup(type, MenuController.instance.CloseBoughtPopup);
	}
}
