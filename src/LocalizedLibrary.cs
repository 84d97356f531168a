/*
 * Central localization asset, loaded once from Resources as "LocalizedLibrary" while the game is
 * playing, that lists every LocalizedGroup. Localization stays off until runtimeTurnedOnLoc is
 * set; until then getLang reports English and Dialogue returns node text unchanged. When it is on,
 * Dialogue builds the node's id, takes the group from the node's own group name or by searching
 * every group, and hands "group/id" with the raw text to TextObject.Create.
 */
using System;
using System.IO;
using UnityEngine;

public class LocalizedLibrary : ScriptableObject {

    public const LocalizationToggle localizationToggle = LocalizationToggle.offButCanBeEnabledAtRuntime;

    public enum LocalizationToggle { alwaysOff, offButCanBeEnabledAtRuntime, alwaysOn }

    public const int loremIpsumMode = 2;
    public const bool allowAutoTranslations = false;

    public static bool runtimeTurnedOnLoc = false;
    /// <summary>
    /// Depends only on runtimeTurnedOnLoc; the constant toggle above is not consulted here.
    /// </summary>
    public static bool localizationTurnedOn{
        get{
            bool turnedOn = false;
            turnedOn = runtimeTurnedOnLoc; 
            if (turnedOn)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// German is the default, but getLang still answers English whenever localization is off.
    /// </summary>
    public static LocalizedGroup.Language lang = LocalizedGroup.Language.de;
    public static LocalizedGroup.Language getLang {
        get {
            if (!localizationTurnedOn)
                return LocalizedGroup.Language.en;
            return lang;
        }
    }

    public LocalizedGroup[] groups;
    public DialogueGroup[] knownToBeUsedDialogues;
    public DialogueGroup[] unlocalizedDialogues;

    public static LocalizedLibrary loaded = null;
    /// <summary>
    /// If the asset is missing or of another type, loaded stays null and the load is tried again on
    /// the next call.
    /// </summary>
    public static LocalizedLibrary Get() {
        if (!Application.isPlaying)
            return null;
        if (loaded == null)
            loaded = Resources.Load("LocalizedLibrary") as LocalizedLibrary;
        return loaded;
    }

    /// <summary>
    /// The match ignores case. The "LocalizedGroup_" prefix is added unless containsPrefix says the
    /// path already has it.
    /// </summary>
    public LocalizedGroup GetGroup(string path, bool containsPrefix=false) {
        string pathWithPrefix = path;
        pathWithPrefix = containsPrefix? pathWithPrefix : "LocalizedGroup_" + pathWithPrefix;
        for (int i = 0; i < groups.Length; i++)
            if (groups[i].name.ToLower() == pathWithPrefix.ToLower())
                return groups[i];
        return null;
    }

    internal static string Dialogue(DialogueGroup.DialogueNode dialogueNode){
        if(dialogueNode.dontLocalize)
            return dialogueNode.text;
        else if (localizationTurnedOn) {
            try {
                string dialogueId = dialogueNode.groupIBelongTo.referenceUUID + ".node" + dialogueNode.id;
                string locGroup = dialogueNode.groupIBelongTo.locGroupName;
                if (locGroup == null || locGroup == "") {
                    LocalizedGroup lg = WhichLocalizedGroup(dialogueId);
                    // A missing group is logged, then lg.grpName throws, and the catch below logs
                    // the node and returns the "err:" text.
                    if(lg == null) {
                        Debug.LogError("not present: " + dialogueId);
                    }
                    locGroup = lg.grpName;
                }
                return TextObject.Create(locGroup + "/" + dialogueId, dialogueNode.text, "").ToString();
            }
            catch (Exception e) {
                Debug.LogError(e);
                Debug.LogError(dialogueNode);
                Debug.LogError(dialogueNode.groupIBelongTo);
            }
            return "err:" + dialogueNode.text;
        } else
            return dialogueNode.text;
    }

    /// <summary>
    /// Returns the first group holding an element with exactly this id, or null if none does.
    /// </summary>
    private static LocalizedGroup WhichLocalizedGroup(string id){
        for (int i = 0; i < Get().groups.Length; i++)
            for (int j = 0; j < Get().groups[i].elements.Length; j++)
                if (Get().groups[i].elements[j].id == id)
                    return Get().groups[i];
        return null;
    }
}
