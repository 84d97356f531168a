/*
 * Holds one named group of translatable text entries, each storing English source text, five other
 * languages, auto-translation fields, tags and a cached plain-text copy of the English. Entries
 * are found by a "group/element" path: SplitPath cuts at the last slash, the group part is
 * resolved through LocalizedLibrary (only while playing), and the element part is matched against
 * each entry's id. AutoData sends a source asset to a handler chosen by its runtime type; of
 * these, only the dialogue handler adds entries, built from visible conversation, end-of-tree and
 * player lines. WordCount gives a rough per-language word total.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalizedGroup : ScriptableObject {

    [Serializable]
    public class LocalizedElement {
        public string id, srcId;

        /// <summary>
        /// Missing translations are empty strings rather than null, which is what GetLang and
        /// isTranslated test against.
        /// </summary>
        public string en = "", fr = "", it = "", de = "", es = "", pt = "";
        public string fr_auto, it_auto, de_auto, es_auto, pt_auto;

        public string formerText = "";
        public string detectedSimilarities, detectedIdenticals, tags;
        public bool mismatch_ignoreCase;

        const string LoremIpsum = "Lorem ipsum dolor sit amet, consectetur adipisicing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur. Excepteur sint occaecat cupidatat non proident, sunt in culpa qui officia deserunt mollit anim id est laborum.";

        /// <summary>
        /// NonSerialized keeps the cache out of saved asset data; an empty value means it has not
        /// been computed yet.
        /// </summary>
        [NonSerialized]
        public string englishWithoutRichText_cache = "";

        public string englishWithoutRichText{
            get{
                // Once filled, the cached value is kept even if en changes later. English that
                // strips down to nothing leaves the cache empty, so it is recomputed on every
                // read.
                if (string.IsNullOrEmpty(englishWithoutRichText_cache))
                    englishWithoutRichText_cache = HelperMonkey.DiscardRichText(en);
                return englishWithoutRichText_cache;
            }
        }


        public void KnownToHaveChanged() {
            // Contains is a substring test, so any longer tag that includes this text also counts
            // as already present.
            if (tags == null || !tags.Contains("known to have changed"))
                AddTag("known to have changed");
        }
        public void IsNew() {
            if (tags == null || !tags.Contains("new item"))
                AddTag("new item");
        }
        /// <summary>
        /// Tags live in one string separated by ", ". For example, adding "new item" and then
        /// "draft" gives "new item, draft".
        /// </summary>
        public void AddTag(string newTag){
            if (tags == null || !tags.Contains(newTag)) {
                if (tags == null)
                    tags = "";
                if (tags != "")
                    tags += ", ";
                tags += newTag;
            }
        }

        public void RemoveTag(string tag) {
            if (tags == null || !tags.Contains(tag))
                return;
            // Every occurrence is removed, but the separator stays. For example, removing "new
            // item" from "new item, draft" leaves ", draft".
            tags = tags.Replace(tag, "");
        }

        /// <summary>
        /// Only French is checked: an entry counts as translated once fr is non-empty, whatever the
        /// other languages hold.
        /// </summary>
        internal bool isTranslated{
            get{
                return fr != "";
            }
        }

        /// <summary>
        /// An empty translation, or a language value with no case, yields the placeholder "lang
        /// missing" rather than an empty string.
        /// </summary>
        public string GetLang(Language l) {
            string lang = "";
            switch (l) {
                case Language.en: lang = en; break;
                case Language.fr: lang = fr; break;
                case Language.it: lang = it; break;
                case Language.de: lang = de; break;
                case Language.es: lang = es; break;
                case Language.pt: lang = pt; break;
                default: break;
            }
            if(lang == "")
                return "lang missing";
            return lang;
        }

        /// <summary>
        /// Length is the plain English length scaled by v, rounded up and capped at the full text.
        /// For example, 40 characters with v = 1.5 gives a 60-character prefix.
        /// </summary>
        string GetLoremIpsum(float v) {
            int chars = Mathf.CeilToInt(englishWithoutRichText.Length * v);
            if (chars > LoremIpsum.Length)
                chars = LoremIpsum.Length;
            return LoremIpsum.Substring(0, chars);
        }

        /// <summary>
        /// If the group is unknown, Get returns null, the chained call throws, and the catch logs
        /// the path and returns null. An unknown element returns null without any log.
        /// </summary>
        public static LocalizedElement Get_FullPath(string entryPath) {

            if (string.IsNullOrEmpty(entryPath))
                return null;

            string[] splitPath = LocalizedGroup.SplitPath(entryPath);

            try {
                return Get(splitPath[0]).GetElement(splitPath[1]);
            }
            catch (Exception) {
                Debug.LogError("looking for " + entryPath);
                return null;
            }
        }
    }


    public enum Language { en, fr, it, de, es, pt }

    public LocalizedElement[] elements;
    public List<LocalizedElement> missingElements;
    public List<LocalizedElement> changedElements;
    /// <summary>
    /// Splitting happens at the last slash, so "a/b/c" gives group "a/b" and element "c". With no
    /// slash, LastIndexOf returns -1 and Substring throws, so {"err","err"} is returned.
    /// </summary>
    public static string[] SplitPath(string path) {
        try {
            string groupName = path.Substring(0, path.LastIndexOf('/'));
            string elementName = path.Substring(path.LastIndexOf('/') + 1);
            return new string[] { groupName, elementName };
        }
        catch {
            Debug.LogError("could not split this path");
            return new string[] { "err", "err" };
        }
    }
    public static LocalizedGroup Get(string path) {
        if (Application.isPlaying)
            return LocalizedLibrary.Get().GetGroup(path);
        else
            return null;
    }

    /// <summary>
    /// Linear scan that returns the first exact id match, or null, so any later duplicates are
    /// never reached.
    /// </summary>
    public LocalizedElement GetElement(string uuid) {
        for (int i = 0; i < elements.Length; i++)
            if (elements[i].id == uuid)
                return elements[i];
        return null;
    }
    /// <summary>
    /// This is the asset name without the "LocalizedGroup_" prefix that LocalizedLibrary.GetGroup
    /// adds back when looking a group up.
    /// </summary>
    public string grpName {
        get {
            return name.Replace("LocalizedGroup_", "");
        }
    }
    public UnityEngine.Object[] autoData;
    public void AutoData(bool replace = false) {
    }
    /// <summary>
    /// Types are tested in a fixed order and the first match wins. Only the dialogue handler
    /// receives addTo, and an object of none of these types is ignored.
    /// </summary>
    public void AutoData(UnityEngine.Object obj, List<LocalizedElement> addTo) {
        DialogueGroup dg = obj as DialogueGroup;
        if (dg != null) {
            AutoData_DialogueGroup(dg, addTo);
            return;
        }

        ShopPack sp = obj as ShopPack;
        if (sp != null) {
            AutoData_ShopPack(sp);
            return;
        }

        SendableMailData mail = obj as SendableMailData;
        if (mail != null) {
            AutoData_Mail(mail);
            return;
        }

        TownProjects.TownProject tp = obj as TownProjects.TownProject;
        if (tp != null) {
            AutoData_TownProject(tp);
            return;
        }

        CollectableItem ci = obj as CollectableItem;
        if (ci != null) {
            AutoData_CollectableItem(ci);
            return;
        }
    }

    private void AutoData_Mail(SendableMailData smd) {
    }

    private void AutoData_TownProject(TownProjects.TownProject tp) {
    }
    private void AutoData_CollectableItem(CollectableItem ci) {
    }

    /// <summary>
    /// Logs each item's display names and description to the console; nothing is added to the
    /// group.
    /// </summary>
    private void AutoData_ShopPack(ShopPack sp) {
        for (int i = 0; i < sp.items.Length; i++) {
            Debug.Log(sp.items[i].item.DisplayName());
            Debug.Log(sp.items[i].item.DisplayName(true));
            Debug.Log(sp.items[i].item.GetDescription(true));
        }
    }

    /// <summary>
    /// Nodes whose wipOrHiddenOrSomething is non-zero are skipped, as are node types other than the
    /// three listed. Each new entry has only en, id and srcId set.
    /// </summary>
    public void AutoData_DialogueGroup(DialogueGroup dg, List<LocalizedElement> addTo) {
        foreach (var it in dg.nodes) {
            if (it.wipOrHiddenOrSomething != 0)
                continue;
            if (it.type == DialogueGroup.NodeType.conversation || it.type == DialogueGroup.NodeType.endOfTree || it.type == DialogueGroup.NodeType.playerDialogue) {
                LocalizedElement d = new LocalizedElement();
                d.en = it.text;
                // id and srcId use the stable reference UUID, the form the runtime lookup in
                // LocalizedLibrary.Dialogue builds ids from.
                d.id = dg.referenceUUID + ".node" + it.id;
                d.srcId = dg.referenceUUID + ".node" + it.id;
                addTo.Add(d);
            }
        }
    }
    /// <summary>
    /// Spaces, newlines and carriage returns become '|' before splitting, and empty pieces still
    /// count: "a  b" gives ["a","","b"], so 3 words. A missing translation adds the 2 words of
    /// "lang missing". With untranslatedOnly, only entries with an empty fr are counted.
    /// </summary>
    public int WordCount(Language lang, bool untranslatedOnly=false) {
        int wordCount = 0;
        for (int i = 0; i < elements.Length; i++)
            if(!untranslatedOnly || !elements[i].isTranslated){
                string str = elements[i].GetLang(lang);
                str = str.Replace(' ', '|');
                str = str.Replace('\n', '|');
                str = str.Replace('\r', '|');
                wordCount += str.Split('|').Length;
            }
        return wordCount;
    }
}
