/*
 * Rebuilds the save table of contents from the save files themselves. AskRepair asks the player,
 * and Begin starts the RepairToc coroutine on a lazily created host object. The coroutine asks for
 * the existing save directories and then waits on repairToc_collectionDone while the asynchronous
 * file loads are parsed and grouped by game name in tocRepairer. Once the flag is set, each game's
 * newest save becomes one table entry. The table is written, and the app restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SoldeNix;

public class TocRepairHandler : MonoBehaviour
{
    /// <summary>
    /// Lazily created by I(), so the coroutine has a MonoBehaviour to run on.
    /// </summary>
    static TocRepairHandler instance;
    /// <summary>
    /// Replaced at the start of every repair, so data from an earlier run is not mixed in.
    /// </summary>
    TocRepairer tocRepairer;

    [System.Serializable]
    public class TocRepairer
    {
        public List<TocRepairer_SaveFile> saveFiles;

        public TocRepairer()
        {
            saveFiles = new List<TocRepairer_SaveFile>();
        }
        /// <summary>
        /// Does a linear search by game name and adds an empty entry when none matches, so it never
        /// returns null and each game name appears once.
        /// </summary>
        public TocRepairer_SaveFile Get(string gameName)
        {
            for (int i = 0; i < saveFiles.Count; i++)
            {
                if (saveFiles[i].gameName == gameName)
                {
                    return saveFiles[i];
                }
            }

            TocRepairer_SaveFile repairedSaveFile = new TocRepairer_SaveFile();
            repairedSaveFile.gameName = gameName;
            saveFiles.Add(repairedSaveFile);

            return repairedSaveFile;
        }
    }
    [System.Serializable]
    public class TocRepairer_SaveFile
    {
        /// <summary>
        /// Every save of this game that parsed, in the order the loads finished.
        /// </summary>
        public List<OobSave.NewSaveManager.AllSaveableData> datas;
        public string gameName;

       
        /// <summary>
        /// The slot number of the newest save, set by GetNewest.
        /// </summary>
        public int newest;
        public OobSave.NewSaveManager.AllSaveableData newestData;


        public TocRepairer_SaveFile()
        {
            datas = new List<OobSave.NewSaveManager.AllSaveableData>();
        }

        /// <summary>
        /// Each field is read in its own try block, so a missing list or entry only logs and leaves
        /// that one field at its default while the rest are still filled.
        /// </summary>
        public OobSave.OobletsTOC.SaveGame GenerateTocEntry()
        {
            OobSave.OobletsTOC.SaveGame save = new OobSave.OobletsTOC.SaveGame();

            save.gameName = gameName;
            save.latestSave = newest;

            try
            {
                // Index 1 is used for each manager list here, the same index GetNewest reads the
                // meta entry from.
                save.gameDay = newestData.listOfGameManager[1].day;
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }

            try
            {
                save.gummies = newestData.listOfInventoryManager[1].money;
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }

            try
            {
                save.playerName = newestData.listOfInventoryManager[1].playerName;
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);

            }

            try
            {
                save.saveFileDate = newestData.listOfMetaManager[1].saveFileDate;
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);

            }

            return save;
        }

        /// <summary>
        /// Takes the data whose meta entry at index 1 has the highest saveIndex. On a tie the
        /// earlier one in datas wins, and data without a readable meta entry is passed over.
        /// </summary>
        public void GetNewest()
        {
            int indexOfNewest = -1;
            int highestSaveIndex = -1;

            for (int i = 0; i < datas.Count; i++)
            {
                var metaManager = HelperMonkey.SafeFetch_List<OobSave.MetaManager_Save>(1, datas[i].listOfMetaManager);
                if (metaManager != null)
                {
                    if(metaManager.saveIndex > highestSaveIndex)
                    {
                        highestSaveIndex = metaManager.saveIndex;
                        indexOfNewest = i;
                    }
                }
                
            }

            // The ever-growing save index is folded into a slot: a saveIndex of 13 with 5 saves
            // per slot gives slot 3.
            newest = highestSaveIndex % ServiceLocator.GetService<ServiceManager>().GetNumberOfSavesPerSlot();
            // If no data has a readable meta entry, indexOfNewest stays -1 and there is no newest data.
            newestData = indexOfNewest < 0 ? null : datas[indexOfNewest];
        }
    }
    internal static TocRepairHandler I()
    {
        if (instance == null)
        {
            // A new object is created only when none exists yet, and each later call returns that
            // same component.
            instance = new GameObject().AddComponent<TocRepairHandler>();
        }
        return instance;
    }

    public IEnumerator RepairToc()
    {
        // Real-time waits are used throughout, so the steps still advance if the game's time scale
        // is zero.
        ManagerSingleton<UIManager>.I().GetPanel<UI_Saving>().Go_Generic("Repairing...");
        yield return new WaitForSecondsRealtime(1f);

        tocRepairer = new TocRepairer();

        // The collection callback may finish over several frames, so the coroutine polls the flag
        // once per frame.
        MetaManager.GetExistingSaves(this.RepairToc_ProcessDirectories, true);
        while (!repairToc_collectionDone)
        {
            yield return null;
        }


        yield return new WaitForSecondsRealtime(1f);

        // The table is built and stored in the holder before it is written.
        RebuildToc();
        OobSave.NewSaveManager.WriteFile_TOC();
        yield return new WaitForSecondsRealtime(0.5f);

        UI_Saving.instance.BeginClose();
        ManagerSingleton<UIManager>.I().GetPanel<UI_Saving>().Go_Generic("Repairing Complete!");
        yield return new WaitForSecondsRealtime(1f); 
        // The app restarts once the repaired table is written.
        DebugGUI.RestartApp();
    }
    void RebuildToc()
    {
        OobSave.OobletsTOC toc = new OobSave.OobletsTOC();
        toc.saveGames = new List<OobSave.OobletsTOC.SaveGame>();

        for (int i = 0; i < tocRepairer.saveFiles.Count; i++)
        {
            tocRepairer.saveFiles[i].GetNewest();
            // A game with no save that has a readable meta entry has no save to point to, so it is left out.
            if (tocRepairer.saveFiles[i].newestData != null)
                toc.saveGames.Add(tocRepairer.saveFiles[i].GenerateTocEntry());
        }

        // Replaces the loaded table as a whole and marks it loaded.
        OobletsTOCHolder.I().toc = toc;
        OobletsTOCHolder.I().loaded = true;
    }

    bool repairToc_collectionDone;

    /// <summary>
    /// Receives the directory list from GetExistingSaves. Each directory's files are listed, and
    /// each file is loaded asynchronously and handed to RepairPaths_ProcessThisSaveFile.
    /// </summary>
    public void RepairToc_ProcessDirectories(string[] directories)
    {
        // With no directories there is nothing to wait for.
        repairToc_collectionDone = directories.Length == 0;

        //PROCESS EACH DIRECTORY
        for (int i = 0; i < directories.Length; i++)
        {
            //foreach directory, look for all autoSaves
            var directory = directories[i];
            int directoryIndex = i;
            ServiceLocator.GetService<ServiceManager>().GetFiles(directory, (pathsToIndividualAutoSaves) =>
            {
                // A last directory without files has no load to set the done flag.
                if (directoryIndex == directories.Length - 1 && pathsToIndividualAutoSaves.Length == 0)
                {
                    repairToc_collectionDone = true;
                }
                for (int autoSaveIndex = 0; autoSaveIndex < pathsToIndividualAutoSaves.Length; autoSaveIndex++)
                {
                    string pathToIndividualAutoSave = pathsToIndividualAutoSaves[autoSaveIndex];
                    int fileIndex = autoSaveIndex;
                    ServiceLocator.GetService<ServiceManager>().LoadFileAsync(pathToIndividualAutoSave, (result, content) =>
                    {
                        // A failed load is only logged, and the file is left out of the repair.
                        if (result == SoldeNix.PlatformServices.StorageResult.Success)
                        {
                            RepairPaths_ProcessThisSaveFile(pathToIndividualAutoSave, content);
                        }
                        else
                        {
                            Debug.LogError("could not load" + pathToIndividualAutoSave);

                        }

                        // The done flag is set by whichever callback has the last file of the last
                        // directory; the loop counters are copied, as the callback may run after the
                        // loops have moved on.
                        if(directoryIndex == directories.Length-1 && fileIndex == pathsToIndividualAutoSaves.Length-1)//if it's the last one of the last file
                        {
                            repairToc_collectionDone = true;

                        }
                    });
                }
            });
        }

    }

    void RepairPaths_ProcessThisSaveFile(string path, string json)
    {
        // The game name and file name come from the second and third path segments:
        // "saves/MyGame/3.sav" gives gameName "MyGame" and saveIndex "3".
        string[] split = path.Split(new string[] { "/" }, System.StringSplitOptions.None);
        var gameName = split[1];
        var saveIndex = split[2].Replace(".sav", "");
        OobSave.NewSaveManager.AllSaveableData data = null;

        // The file is skipped if the save manager rules it out, the text is empty, or JsonUtility
        // throws while parsing.
        bool dontProcess = OobSave.NewSaveManager.DontLoadSave(path);

        if (string.IsNullOrEmpty(json))
        {
            dontProcess = true;
        }

        //load the file
        if (!dontProcess)
        {
            try
            {
                data = JsonUtility.FromJson<OobSave.NewSaveManager.AllSaveableData>(json);
            }
            catch (System.Exception)
            {
                dontProcess = true;
            }
        }

        if (dontProcess)
        {
            Debug.LogError("json for " + path + " is invalid, skipping");
            return;

        }

        //add
        tocRepairer.Get(gameName).datas.Add(data);
    }
    /// <summary>
    /// Closes the platform save error prompt if one is open, then runs the repair on the singleton
    /// host.
    /// </summary>
    public static void Begin()
    {
        if (UI_PlatformSaveError.instance != null)//check and deactivate the prompt
        {
            UI_PlatformSaveError.instance.BeginClose();
        }
        I().StartCoroutine(I().RepairToc());
    }
    /// <summary>
    /// Confirming starts Begin, and cancelling runs CanceledAsk.
    /// </summary>
    public static void AskRepair()
    {
        string message = "Something seems to have gone wrong with your save data, would you like to try to repair it? (this may take a few seconds)";
        message += "\n\n";
        message += "<color=red>WARNING: Please back up your save data before doing this!</color>";
        ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>().Init(message);
        UI_ConfirmationDialog.instance.action += Begin;
        UI_ConfirmationDialog.instance.cancelAction += CanceledAsk;
    }

    /// <summary>
    /// If the multi-save load screen is open, it is closed at once and opened again through Init so
    /// it is rebuilt.
    /// </summary>
    static void CanceledAsk()
    {
        if(UI_MultisaveLoadGame.instance != null)
        {
            UI_MultisaveLoadGame.instance.CloseImmediate();
            ManagerSingleton<UIManager>.I().GetPanel<UI_MultisaveLoadGame>().Init();
        }
    }
}
