using UnityEngine;

/// <summary>
/// Popup with two buttons; a null action does nothing.
/// </summary>
public class TwoButtonsPopup : MonoBehaviour
{
    public System.Action leftAction;
    public System.Action rightAction;
    public TextMesh popupText;
    public TextMesh leftButtonText;
    public TextMesh rightButtonText;

    private void LeftButtonPressed()
    {
        if(leftAction != null)
            leftAction();
    }

    private void RightButtonPressed()
    {
        if(rightAction != null)
            rightAction();
    }
}
