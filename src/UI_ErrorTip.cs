/*
 * Shows a short message tip that closes itself after a timeout. Callers get the panel and call
 * Init, NonError or Init_CenterOfScreen. Each routes through Init_Generic, which sets the shake
 * strength, picks a long or short text layout, writes the message and restarts a realtime close
 * timer. The caller's entry point then places the text over the currently selected UI object or at
 * the screen centre. The static TextObject messages are built by LocalizeStrings and stay null
 * until it has run, so callers that read them with ToString depend on it.
 */
using UnityEngine;
using System.Collections;
using NewCancel;
using Rewired;

public class UI_ErrorTip : UI_Panel, IRecordInstance
{
    /// <summary>
    /// Set by RecordInstance so other code can reach the live tip without a reference.
    /// </summary>
    public static UI_ErrorTip instance;

    public ContainedText textContainer;
    /// <summary>
    /// Handle of the pending close timer, kept so that a newer message can cancel it.
    /// </summary>
    Coroutine endRoutine;

    public static TextObject notEnoughEnergy;
    public static TextObject cantAffordThis;
    public static TextObject dontHaveBait;
    public static TextObject cantTakeItemOff;
    public static TextObject wrongItem;
    public static TextObject noMorePhotosToAdd;
    public static TextObject noMorePhotos;
    public static TextObject workAllDone;
    public static TextObject dontHaveOobletToBattleWith;
    public static TextObject removeOobletFirst;
    public static TextObject removeSeedsFirst;
    public static TextObject removeItemsFirst;

    /// <summary>
    /// All shared error messages are registered under one localization section.
    /// </summary>
    public static void LocalizeStrings()
    {
        string sectionName = "UI_Errors";
        notEnoughEnergy = TextObject.QuickObj("You don't have enough energy to restock items!", sectionName);
        cantAffordThis = TextObject.QuickObj("You can't afford this!", sectionName);
        dontHaveBait = TextObject.QuickObj("You don't have any bait!", sectionName);
        cantTakeItemOff = TextObject.QuickObj("Cannot take this item off now", sectionName);
        wrongItem = TextObject.QuickObj("Wrong item!", sectionName);
        noMorePhotosToAdd = TextObject.QuickObj("You have no photos left to add!", sectionName);
        noMorePhotos = TextObject.QuickObj("You have no more photos!", sectionName);
        workAllDone = TextObject.QuickObj("Today's work is all done!", sectionName);
        dontHaveOobletToBattleWith = TextObject.QuickObj("You don't have an Ooblet to battle with!", sectionName);
        removeOobletFirst = TextObject.QuickObj("Remove ooblet first!", sectionName);
        removeSeedsFirst = TextObject.QuickObj("Remove seeds first!", sectionName);
        removeItemsFirst = TextObject.QuickObj("Remove items first!", sectionName);
    }

    public void RecordInstance()
    {
        instance = this;
    }

    /// <summary>
    /// Long layout: a vertical, word-wrapped box of 600 by 100.
    /// </summary>
    void LongSentence()
    {
        textContainer.vertical = true;
        textContainer.container.sizeDelta = new Vector2(600, 100);
        textContainer.textComponent.enableWordWrapping = true;
    }

    /// <summary>
    /// Short layout: a 100 by 60 box with wrapping off.
    /// </summary>
    void ShortSentence()
    {
        textContainer.vertical = false;
        textContainer.container.sizeDelta = new Vector2(100, 60);
        textContainer.textComponent.enableWordWrapping = false;
    }

    /// <summary>
    /// The position is set after Init_Generic, so it replaces any earlier placement. This path
    /// plays no sound and always shakes.
    /// </summary>
    public void Init_CenterOfScreen(string msg, bool longSentence = false, int time = -1)
    {
        Init_Generic(msg, time, longSentence, true);
        textContainer.container.anchoredPosition = new Vector2(0, 0);
    }

    /// <summary>
    /// Moves the tip onto the event system's selected object, or centres it when nothing is
    /// selected.
    /// </summary>
    void PositionToLastSelected()
    {
        GameObject lastSelected = InputController.I().GetEventSystem().currentSelectedGameObject;
        if (lastSelected != null)
        {
            textContainer.transform.position = lastSelected.transform.position;
            // After copying the world position, x and y of the anchored position are kept and z is
            // forced to -1200.
            Vector3 pos = (textContainer.transform as RectTransform).anchoredPosition3D;
            (textContainer.transform as RectTransform).anchoredPosition3D = new Vector3(pos.x, pos.y, -1200);
        }
        else
        {
            textContainer.container.anchoredPosition = new Vector2(0, 0);
        }
    }

    /// <summary>
    /// Info-style message: lasts 3 seconds with no sound and no shake, and is shown 100 units below
    /// where PositionToLastSelected placed it.
    /// </summary>
    public void NonError(string msg)
    {
        Init(msg, 3, false, false, false);
        // The offset is added to the position just set, so it is relative to the selected object
        // or the centre.
        textContainer.container.anchoredPosition = textContainer.container.anchoredPosition + new Vector2(0, -100);
    }

    /// <summary>
    /// Default entry point. Passing -1 as the timeout keeps the default duration.
    /// </summary>
    public void Init(string msg, int overrideTimeoutInSeconds = -1, bool longSentence = false, bool playGenericSound = true, bool doShake = true)
    {
        Init_Generic(msg, overrideTimeoutInSeconds, longSentence, doShake);
        PositionToLastSelected();
        if (playGenericSound)
        {
            AudioManager.I().PlaySequence(AudioLibrary.Get().genericErrorTip);
        }
    }

    void Init_Generic(string msg, int overrideTimeoutInSeconds, bool longSentence, bool doShake)
    {
        if (doShake)
        {
            // Long sentences shake less: zMultiplier 1 and ySpeed 20, against 2 and 50 for short
            // ones.
            GetComponentInChildren<NewNewTest>().zMultiplier = longSentence ? 1 : 2;
            GetComponentInChildren<NewNewTest>().ySpeed = longSentence ? 20 : 50;
        }
        else
        {
            // Zeroing both values stops the shake entirely.
            GetComponentInChildren<NewNewTest>().zMultiplier = 0;
            GetComponentInChildren<NewNewTest>().ySpeed = 0;
        }
        if (longSentence)
        {
            LongSentence();
        }
        else
        {
            ShortSentence();
        }
        textContainer.SetText(msg);
        // Each call stops the previous timer, so a re-initialised tip gets its own full timeout.
        if (endRoutine != null)
            StopCoroutine(endRoutine);
        // Only -1 maps to the 0.75 s default. Any other value is used as given, so NonError's 3
        // closes the tip after 3 seconds and 0 closes it almost at once.
        endRoutine = StartCoroutine(EndRoutine(overrideTimeoutInSeconds == -1 ? 0.75f : overrideTimeoutInSeconds));
    }

    IEnumerator EndRoutine(float timeOut)
    {
        // Realtime wait, so the tip still closes while the time scale is 0.
        yield return new WaitForSecondsRealtime(timeOut);
        BeginClose();
    }
}
