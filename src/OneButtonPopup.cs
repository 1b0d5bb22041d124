/*
 * Holds a one-button popup's texts and runs buttonAction, if one is set, when ButtonPressed is
 * called.
 */
using UnityEngine;

public class OneButtonPopup : MonoBehaviour
{
    public System.Action buttonAction;
    public TextMesh popupText;
    public TextMesh buttonText;

    private void ButtonPressed()
    {
        if(buttonAction != null)
            buttonAction();
    }
}
