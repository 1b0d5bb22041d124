/*
 * Shows one of two markers for the chosen game mode, starting from Global.survival; MenuController
 * calls SelectMode when the player picks a mode.
 */
using UnityEngine;

public class GameModeController : MonoBehaviour
{
    public GameObject normalSelected;
    public GameObject survivalSelected;

    private void Awake()
    {

    }

    private void Start()
    {
        SelectMode(Global.survival);
    }

    public void SelectMode(bool survival)
    {
        normalSelected.SetActive(!survival);
        survivalSelected.SetActive(survival);
    }

}
