/*
 * Replaces a TextMesh's text with its localized version on Start, using the text set in the editor
 * as the lookup key, then removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class LangText : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        TextMesh textMesh = GetComponent<TextMesh>();

        string s = LanguageData.GetText(textMesh.text);

        textMesh.text = s;

        Destroy(this);
    }
}
