/*
 * Lets the player board a balloon and opens the world map. When the player interacts, UseBalloon
 * checks the mamooniaTower town project. If it is acquired or under construction, a cutscene plays
 * first and the map opens after its fade. Otherwise the map opens at once. OpenSequence keeps a UI
 * collection asset loaded, waits for everyone to board and then shows the UI_WorldMap panel.
 * DepartViaBalloon starts the departure and releases that asset handle.
 */
using SoldeNix;
using SoldeNix.PlatformServices;
using System.Collections;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;

public class LanderBalloon : MonoBehaviour, IInteractable, IStandHelper
{
    #region IInteractable

    AsyncOperationHandle uiHandle;
    /// <summary>
    /// Non-null while OpenSequence is running, so repeated OpenUI calls cannot start a second
    /// sequence.
    /// </summary>
    IEnumerator IEOpenSequence;

    public void DetermineAction(PlayerInteraction i)
    {
        // Only btnPress 0 queues UseBalloon; any other button adds no action.
        if (i.btnPress != 0) return;
        i.completeAction += UseBalloon;
    }

    public bool CanBeInteractedWith()
    {
        return true;
    }

    public string[] FetchHeaders()
    {
        return new string[0];
    }

    public NumberLibrary.MinMax GetStandDistance()
    {
        return new NumberLibrary.MinMax(1, 1);
    }
    public PlayerInteraction.StandRequirement GetStandRequirement()
    {
        return PlayerInteraction.StandRequirement.none;
    }
    #endregion
    public void UseBalloon(PlayerInteraction i)
    {
        var status = TownProjectState.Get(TownProjects.TownProjectTag.mamooniaTower).Status;
        switch (status)
        {
            case (TownProjects.TownProjectStatus.acquired):
            case (TownProjects.TownProjectStatus.constructionStarted):
                NewCutsceneSystem.StaticGO(UnlockLibrary.Get().tp_gettingOnBalloon_mamoonia);
                // OpenUI runs only after the cutscene's fade, so the map never opens over the
                // cutscene.
                NewCutsceneSystem.instance.endAction_afterFade += OpenUI;
                TownProjectState.Get(TownProjects.TownProjectTag.mamooniaTower).MarkAsSeen();
                break;
            default:
                OpenUI();
                break;
        }
    }

    public void OpenUI()
    {
        if (IEOpenSequence != null) return;
        IEOpenSequence = OpenSequence();
        StartCoroutine(IEOpenSequence);
    }

    IEnumerator OpenSequence()
    {
        var addr = "Assets/Data/Libraries/UICollections/collection13.asset";
        ServiceLocator.TryGetService(out SceneService sceneService);
        // The handle is kept in uiHandle so DepartViaBalloon can release it; a later use reuses it.
        if (!uiHandle.IsValid()) uiHandle = sceneService.LoadAsset<UICollection>(addr); //passively keep that loaded in
        var call = FindObjectOfType<HotAirBalloonCaller>();
        // Boarding finishes before the asset wait and before the panel is shown.
        yield return call.StartCoroutine(call.EveryoneGetOnBoard());
        yield return uiHandle;
        ManagerSingleton<UIManager>.I().GetPanel<UI_WorldMap>();
        // Cleared last, so OpenUI stays blocked until the panel has been requested.
        IEOpenSequence = null;
    }

    public void DepartViaBalloon(SceneTag scene)
    {
        var call = FindObjectOfType<HotAirBalloonCaller>();
        StartCoroutine(call.DoDepart(scene));
        // Releases the handle that OpenSequence stored in uiHandle, right after the departure
        // coroutine starts.
        UnityEngine.AddressableAssets.Addressables.Release(uiHandle);
    }
}
