// Stand-in for the platform layer's ServiceManager on a PC: no user accounts; storage is real files under
// Application.persistentDataPath. The "Async" calls do their work at once and then call their callback.
using System;
using System.IO;
using System.Linq;
using Rewired;
using SoldeNix.PlatformServices;
using UnityEngine;

namespace SoldeNix.PlatformServices
{
    public enum StorageResult
    {
        Success,
        Failure
    }
}

public class ServiceManager
{
    // Autosaves kept per game (saveIndex wraps round them) and games that can be made.
    public int numberOfSavesPerSlot = 10;
    public int numberOfSaveSlots = 30;

    public Player GetRewiredPlayer()
    {
        return ReInput.players.GetPlayer(0);
    }

    public bool SupportsNonJoystickControllers() { return true; }
    public bool CanChangeGraphicsSettings() { return true; }

    public int GetNumberOfSavesPerSlot() { return numberOfSavesPerSlot; }
    public int GetNumberOfSaveSlots() { return numberOfSaveSlots; }

    public IUser GetCurrentUser() { return null; }

    // No accounts to sign in to: the sign-in is refused.
    public void ShowSignInModelAndSetupUser(bool showModal, Action<SignInResult, IUser> onComplete)
    {
        onComplete?.Invoke(SignInResult.FAILURE, null);
    }

    // No controller is bound to a user on a PC.
    public void UpdateControllerBindings() { }

    static string Root { get { return Application.persistentDataPath; } }

    // A path is relative to the storage root (a rooted path is taken as it is).
    static string FullPath(string path) { return Path.Combine(Root, path ?? ""); }

    // The path relative to the storage root, with '/' between its parts (e.g. "SaveData/game/3.sav").
    static string Truncate(string fullPath) { return Path.GetRelativePath(Root, fullPath).Replace('\\', '/'); }

    public void CreateStorage(Action<bool> onComplete)
    {
        bool ok;
        try
        {
            Directory.CreateDirectory(Root);
            ok = true;
        }
        catch (Exception)
        {
            ok = false;
        }
        onComplete?.Invoke(ok);
    }

    // The subdirectories of a directory, relative to the storage root when truncate is set, else full paths.
    public void GetDirectories(string path, Action<string[]> onComplete, bool truncate)
    {
        string dir = FullPath(path);
        string[] dirs = Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0];
        Array.Sort(dirs, StringComparer.Ordinal);
        onComplete?.Invoke(truncate ? dirs.Select(Truncate).ToArray() : dirs);
    }

    // The files of a directory, relative to the storage root.
    public void GetFiles(string path, Action<string[]> onComplete)
    {
        string dir = FullPath(path);
        string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
        Array.Sort(files, StringComparer.Ordinal);
        onComplete?.Invoke(files.Select(Truncate).ToArray());
    }

    public void LoadFileAsync(string path, Action<StorageResult, string> onComplete)
    {
        string content = null;
        StorageResult result;
        try
        {
            content = File.ReadAllText(FullPath(path));
            result = StorageResult.Success;
        }
        catch (Exception)
        {
            result = StorageResult.Failure;
        }
        onComplete?.Invoke(result, content);
    }

    public void SaveFileAsync(string path, string content, Action<StorageResult> onComplete)
    {
        StorageResult result;
        try
        {
            string file = FullPath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, content ?? "");
            result = StorageResult.Success;
        }
        catch (Exception)
        {
            result = StorageResult.Failure;
        }
        onComplete?.Invoke(result);
    }

    public void DeleteDirectoryAsync(string path, Action<bool> onComplete)
    {
        bool ok;
        try
        {
            Directory.Delete(FullPath(path), true);
            ok = true;
        }
        catch (Exception)
        {
            ok = false;
        }
        onComplete?.Invoke(ok);
    }
}
