/*
 * Localizes one display component once, on Awake. That component may be a TMP_Text, a
 * ToolTippableUI message or a ContainedText. Go passes entryPath and the component's current text
 * to TextObject.Create and writes the result back.
 */
using TMPro;
using UnityEngine;

public class LocalizationHelper_UIElement : MonoBehaviour
{
    public MonoBehaviour displayComponent;
    public string entryPath;
    /// <summary>
    /// Set once Go gets past its checks, so later Go calls do nothing.
    /// </summary>
    [HideInInspector]public bool translated;

    public void Go()
    {
        if (translated) return;
        if (!LocalizedLibrary.localizationTurnedOn) return;
        if (string.IsNullOrEmpty(entryPath)) return;
        // Set before the type checks, so a component of none of the three types is still marked as
        // translated.
        translated = true;
        var translation = TextObject.Create(entryPath, GetCurrentText());
        if (displayComponent is TMP_Text tmpText)
        {
            tmpText.text = translation.ToString();
            return;
        }
        if (displayComponent is ToolTippableUI tooltip)
        {
            tooltip.tooltipMessage = translation.ToString();
            return;
        }

        if (displayComponent is ContainedText containedText)
        {
            containedText.text = translation.ToString();
            return;
        }
    }

    public string GetCurrentText()
    {
        // When localization is off this returns "" before looking at the component.
        if (!LocalizedLibrary.localizationTurnedOn) return "";
        if (displayComponent is TMP_Text tmpText)
        {
            return tmpText.text;
        }
        if (displayComponent is ToolTippableUI tooltip)
        {
            return tooltip.tooltipMessage;
        }
        if(displayComponent is ContainedText containedText)
        {
            return containedText.text;
        }
        return "";
    }

    void Awake()
    {
        Go();
    }
}
