/*
 * Runs an in-world machine that takes items from the player, using per-identifier state from
 * RegionData.ReconstitooterData. Awake fetches or creates that state and subscribes sound handlers
 * to its events. DetermineAction maps button 0 to opening the machine, or to offering its town
 * project, and button 1 to depositing the hotbar item directly. Each frame, Update follows the
 * state's processing and slurry to run animations, a looping sound and a HUD. While the machine UI
 * is open (ready), the cancel button closes it and returns camera and game state to normal;
 * OnDestroy undoes the subscriptions, sound and HUD.
 */
using System.Collections;
using UnityEngine;

public class NewReconstitooter : MonoBehaviour, IInteractable
{
  public CameraSetting camSetting;
  /// <summary>
  /// State is looked up by identifier, so machines that share an identifier share this state.
  /// </summary>
  RegionData.ReconstitooterData recon;
  public string identifier;
  public Transform top;
  public SinScaleAnimate bouncyAnimate;
  public SpinAThing spinyAnimate;

  public string sanimation="yay";
  AudioSource mProcessingSound;
  bool mWasProcessing;
  void Awake()
  {
    // Creating the entry when it is missing means recon is set once Awake has run.
    recon = RegionData.ReconstitooterData.Get(identifier);
    if (recon == null)
    {
      recon = RegionData.ReconstitooterData.Add(identifier);
    }
    // Removed again in OnDestroy; without that, the state's events would still hold this object's
    // handlers.
    recon.OnProcessItem += OnProcessItem;
    recon.OnAddSlurry += OnAddSlurry;
    // Animations start off; Update turns them on when processing begins.
    EnableAnimations(false);
  }
  public Transform pickupHook;
  void EnableAnimations(bool enable)
  {
    if (bouncyAnimate != null)
    {
      bouncyAnimate.enabled = enable;
    }
    if (spinyAnimate != null)
    {
      spinyAnimate.enabled = enable;
    }
  }
  void OnDestroy()
  {
    if (mProcessingSound != null)
    {
      Destroy(mProcessingSound.gameObject);
    }
    // The HUD shows this machine's slurry: it goes with the machine (when the player leaves its scene).
    if (!UI_ReconstitooterHUD.ClosedOrClosing())
    {
      UI_ReconstitooterHUD.instance.BeginClose();
    }
    if (recon != null)
    {
      recon.OnProcessItem -= OnProcessItem;
      recon.OnAddSlurry -= OnAddSlurry;
    }
  }

  void OnProcessItem()
  {
    ServiceSingleton<AudioManager>.I().PlaySequence3D(AudioLibrary.Get().reconstitootAddItemSound, GetSoundPosition());
  }

  void OnAddSlurry()
  {
    ServiceSingleton<AudioManager>.I().PlaySequence3D(AudioLibrary.Get().reconstitootFinishSound, GetSoundPosition());
  }

  public void DetermineAction(PlayerInteraction i)
  {
    // Nothing is offered until the town project is past not_yet_available.
    if (TownProjectState.Get(TownProjects.TownProjectTag.reconstitooterNew).Status == TownProjects.TownProjectStatus.not_yet_available)
    {
      return;
    }

    if (i.btnPress == 0)
    {
      i.completeAction += BeginReconstitoot;
    }
    // Button 1 is queued only when the hotbar holds an item the machine accepts.
    if (i.btnPress == 1 && !i.hotbarItem.IsEmpty())
    {
      if (UI_NewReconstitooter.CanReconstitoot(i.hotbarItem))
      {
        i.completeAction += DirectDeposit;
      }
    }
  }

  private void DirectDeposit(PlayerInteraction i)
  {
    if (i.hotbarItem.IsEmpty())
    {
      return;
    }
    // The checks are repeated when the action completes, and a full machine shows an error and
    // takes nothing.
    var full = UI_NewReconstitooter.ReconstitooterIsFull(recon);
    var can = UI_NewReconstitooter.CanReconstitoot(i.hotbarItem);
    if (full)
    {
      UI_NewReconstitooter.ItsFullError();
      return;
    }
    else if (!can)
    {
      UI_NewReconstitooter.CantReconstitootError();
    }
    UI_NewReconstitooter.AddToReconstitooter_S(recon, i.hotbarItem);
  }

  public bool CanBeInteractedWith()
  {
    return true;
  }

  public string[] FetchHeaders()
  {
    return new string[] { };
  }

  public void BeginReconstitoot(PlayerInteraction i)
  {
    // While the project is only available, interacting offers to start it and links the confirm
    // action to the project's Begin. At any other status, the machine UI opens instead.
    if (TownProjectState.Get(TownProjects.TownProjectTag.reconstitooterNew).Status == TownProjects.TownProjectStatus.available)
    {
      ManagerSingleton<UIManager>.I().GetPanel<UI_TinstleTaskInitiate>().Init(TownProjects.TownProjectTag.reconstitooterNew, transform);
      UI_TinstleTaskInitiate.instance.action += TownProjectState.Get(TownProjects.TownProjectTag.reconstitooterNew).Begin;
    }
    else
    {
      StartCoroutine(BeginReconstitoot_Routine());
    }
  }

  /// <summary>
  /// Puts the game in cutscene state, frames the machine and stops the player at playerHook. After
  /// one second it opens the UI. Setting ready last means Update only handles cancel once the UI
  /// exists.
  /// </summary>
  IEnumerator BeginReconstitoot_Routine()
  {
    ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene);
    CameraLerp.instance.ChangeTarget(transform, false);
    CameraLerp.instance.SwitchState(camSetting);
    CameraLerp.instance.InstantSnapToState();
    Player.instance.navMeshAgent.isStopped = true;
    Player.instance.transform.position = playerHook.position;
    Player.instance.transform.rotation = playerHook.rotation;
    yield return new WaitForSeconds(1f);
    ManagerSingleton<UIManager>.I().GetPanel<UI_NewReconstitooter>().Init(this);
    ready = true;
  }

  /// <summary>
  /// Static, and it undoes the state and camera changes made by BeginReconstitoot_Routine.
  /// </summary>
  public static void Exit()
  {
    ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.normal);
    CameraLerp.instance.DefaultState();
    CameraLerp.instance.ChangeTargetToPlayer();
    CameraLerp.instance.InstantSnapToState();
  }



  Vector3 GetSoundPosition()
  {
    return transform.position;
  }

  private bool IsProcessing()
  {
    return recon != null && recon.processingItems != null && recon.processingItems.Count > 0;
  }

  private bool HasSlurry()
  {
    return recon != null && recon.slurry > 0;
  }


  void Update()
  {
    bool isProcessing = IsProcessing();

    // Acts only when processing starts or stops, so the sound and animations toggle once per
    // change rather than every frame.
    if (mWasProcessing != isProcessing)
    {
      mWasProcessing = isProcessing;

      EnableAnimations(isProcessing);
      if (isProcessing)
      {
        if (mProcessingSound == null)
        {
          var ss = AudioLibrary.Get().reconstitootRunningSound;
          if (ss != null)
          {
            // Only the first clip of the running sequence plays. Its handle is kept so it can be
            // destroyed when processing stops or the machine is destroyed.
            mProcessingSound = ServiceSingleton<AudioManager>.I().Play3D(ss.chain[0], GetSoundPosition());
          }
        }
      }
      else if (mProcessingSound != null)
      {
        Destroy(mProcessingSound.gameObject);
        mProcessingSound = null;
      }
    }

    // The HUD shows while slurry remains or items are processing, but not while the full machine
    // UI is open. It is hidden outside normal game state or with a modal up, and it is opened or
    // closed only when that differs from its current state.
    bool showHud = (HasSlurry() || isProcessing) &&
      UI_NewReconstitooter.instance == null;

    if (ServiceSingleton<GameManager>.I().currentState != GameManager.GameState.normal || ManagerSingleton<UIManager>.I().modalOpen)
    {
      showHud = false;
    }
    var showingHud = !UI_ReconstitooterHUD.ClosedOrClosing();
    if (showHud != showingHud)
    {
      if (showHud)
      {
        ManagerSingleton<UIManager>.I().GetPanel<UI_ReconstitooterHUD>().Init(this, recon);
      }
      else
      {
        UI_ReconstitooterHUD.instance.BeginClose();
      }
    }

    if (!ready)
    {
      return;
    }
    InputController.GetInputObjects(out var ic, out var pl);
    // Cancel closes the UI, restores camera and state, and clears ready so this runs once.
    if (ic.CancelBtn(pl))
    {
      UI_NewReconstitooter.CloseIfInstanced();
      Exit();
      ready = false;
    }
  }

  /// <summary>
  /// Takes one TrashItem from the player, plays effects and logs the action, then drops one reward
  /// at pickupHook.
  /// </summary>
  void Reconstitoot()
  {
    ServiceSingleton<AudioManager>.I().PlaySequence(AudioLibrary.Get().reconstitoot);
    InventoryManager.PlayerInv().ConsumeThis(FullItemLibrary.Get().GetItem("TrashItem"), 1);
    HelperMonkey.I().PopThis(transform, true);
    UI_ReconstitootTooltip.Boop();
    GameObject.FindObjectOfType<PlayerAnimator>().PlayClip(sanimation);
    Stats.Statistics.I().LogAction(Stats.ActionType.reconstitootedACan, 1);
    // 77% chance of success
    if (HelperMonkey.PercentBasedChance(77, 100))
    {
      GiveGummy();
    }
    else if (HelperMonkey.PercentBasedChance(85, 100))
    {
      // Read as the 77% stated above, the second roll happens only in the other 23% of cases. With
      // 85 read the same way, this item comes out about 19.55% overall and the token about 3.45%.
      GiveNurny();
    }
    else
    {
      GiveToken();
    }
  }
  
  void GiveToken()
  {
    PickupSpawner.I().ItemExplosion_New(FullItemLibrary.Get().GetItem("GotsaponToken"), 1, pickupHook.position, 0.55f, SceneTag.notApplicable, false, 1f);
  }
  void GiveGummy()
  {
    PickupSpawner.I().ItemExplosion_New(FullItemLibrary.Get().GetItem("GummiesItem"), 1, pickupHook.position, 0.55f, SceneTag.notApplicable, false, 1f);
  }
  void GiveNurny()
  {
    PickupSpawner.I().ItemExplosion_New(FullItemLibrary.Get().GetItem("nurny"), 1, pickupHook.position, 0.55f, SceneTag.notApplicable, false, 1f);
  }
  /// <summary>
  /// Where the player stands and faces during the machine cutscene.
  /// </summary>
  public Transform playerHook;
  public bool ready=false;
}
