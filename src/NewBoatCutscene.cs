/*
 * Drives the opening boat cutscene. BeginCutscene sets the intro lighting, seats the player and
 * the boatman in the boat, starts the UI panel, the cutscene state and the sounds, and sets going.
 * From then on Update moves the boat forward each frame, with the cloud generator following. Jump
 * moves the boat to jumptohere, hides the listed objects and speeds it up. End fades the boat
 * sound out. After 1 second it raises endAction, waits for a full black fade, then hands control
 * back and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using Prime31.ZestKit;
using UnityEngine;

public class NewBoatCutscene : MonoBehaviour
{
    public delegate void DoThis();
    /// <summary>
    /// Assigned only in BeginCutscene.
    /// </summary>
    public static NewBoatCutscene instance;
    public Transform boat;
    public CameraSetting cs1;
    CloudGenerator cloudGenerator;
    bool going;
    public Transform playerHook;
    public Transform captainHook;
    public float speed = 1f;
    public Transform jumptohere;
    public GameObject[] disableTheseAtEnd;
    public event DoThis endAction;

    public void BeginCutscene()
    {
        (LightingSystem.instance == null ? FindObjectOfType<LightingSystem>() : LightingSystem.instance).ForceLightSettings(DataLibrary.Get().introLighting);
        // Needs an active object with that name; GameObject.Find does not return inactive ones.
        GameObject.Find("boatcutsceneDisableMe").SetActive(false);
        instance = this;
        cloudGenerator = FindObjectOfType<CloudGenerator>();
        PutPlayerInBoat();
        PutBoatmanInBoat();
        ManagerSingleton<UIManager>.I().GetPanel<UI_BoatCutscene>().Play(boat);
        // Update does nothing until this is set.
        going = true;
        ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene, 0f);
        PlayBoatSound();
        ManagerSingleton<AmbienceManager>.I().PlayAmbience(AudioLibrary.AmbientAudioProperties.AmbienceFromTag(AudioLibrary.AmbienceTag.ocean));
    }

    void PlayBoatSound()
    {
        var source = boat.GetComponentInChildren<AudioSource>();
        // Volume starts at 0, then fades to 0.2 over 4 seconds ignoring time scale, so the fade
        // still runs if time is scaled down.
        source.volume = 0f;
        source.Play();
        source.volume = 0f;
        source.ZKvolumeTo(.2f, 4f).setIsTimeScaleIndependent().start();
    }

    void EndBoatSound()
    {
        boat.GetComponentInChildren<AudioSource>().ZKvolumeTo(0f, 4f).setIsTimeScaleIndependent().start();
        ManagerSingleton<AmbienceManager>.I().PlayAppropriateAmbience(ServiceSingleton<GameManager>.I().IsNight());
    }

    void PutPlayerInBoat()
    {
        Player.instance.DisableForBeingMovedInCode();
        Player.instance.PA().OverrideIdleAnimation(PlayerAnimationLibrary.Get().playerIdles[15]);
        // Parenting to the hook with a zero local position and rotation makes the player ride
        // along with the hook.
        Player.instance.transform.parent = playerHook;
        Player.instance.transform.localPosition = Vector3.zero;
        Player.instance.transform.localRotation = Quaternion.identity;
    }

    void PutBoatmanInBoat()
    {
        var boatman = ManagerSingleton<WorldManager>.I().InstanceNPC(NPCName.boatman, captainHook, false, true);
        boatman.transform.parent = captainHook;
        NPCMovementManager.HookUsingJustInteractionHook(captainHook.GetComponent<InteractionHook>(), NPCName.boatman, true);
    }

    private void Update()
    {
        if (!going) return;
        if(cloudGenerator != null) cloudGenerator.transform.position = boat.transform.position;
        // speed is in world units per second along the boat's forward direction.
        boat.transform.position += boat.transform.forward * Time.deltaTime * speed;

    }

    public void Jump()
    {
        LightingSystem.instance.FetchAppropriateLightingSettings();
        LightingSystem.instance.NewCalculate();
        boat.transform.position = jumptohere.transform.position;
        boat.transform.rotation = jumptohere.transform.rotation;
        for (int i = 0; i < disableTheseAtEnd.Length; i++)
        {
            disableTheseAtEnd[i].gameObject.SetActive(false);
        }
        // From here the boat moves at 3 units per second.
        speed = 3f;
        ManagerSingleton<UIManager>.I().GetPanel<UI_AnimatedLogo>().OffsetPositionAndScale(Vector2.zero, .45f);
    }

    public void End()
    {
        StartCoroutine(EndRoutine());
        EndBoatSound();
    }
    IEnumerator EndRoutine()
    {
        yield return new WaitForSeconds(1f);
        // Fired once, 1 second after End is called.
        if (endAction != null) endAction.Invoke();
        // Checks each frame until the screen is fully black, so the detach and cleanup happen out
        // of sight.
        while (!FadeInFadeOut.TotallyBlack())
        {
            yield return null;
        }
        // The player is unparented from playerHook before this object is destroyed.
        Player.instance.transform.parent = null;
        Player.instance.ResumePlayerControl();
        //Id rather do this than not have a level when somethings detachedted
        Destroy(this.gameObject);

        // Destroy is deferred until the end of the frame, so these lines still run.
        Player.instance.PA().OverrideIdleAnimation(null);

        LightingSystem.instance.FogOverride(false, -1f, -1f);
    }
}
