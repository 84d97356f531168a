/*
 * Play stops the player's nav agent and starts a routine that enters the cutscene state and runs
 * the coroutine named by the template. Afterwards it restores the camera, normal state and
 * movement, then destroys this object. An event can start in Start through autoPlay, or when the
 * player comes within triggerDistance on the flattened plane during normal state. Cemetary, Totem
 * and SpawnOoblet read objects, camera settings, values and curves from the template by index, so
 * those arrays must be filled to the indices each routine uses.
 */
using System.Collections;
using UnityEngine;
using Prime31.ZestKit;

/// <summary>
/// Runs a named coroutine from the template as a cutscene, putting the game into the cutscene state
/// until the routine has ended (RoutineEnded).
/// </summary>
public class CinematicEvent : MonoBehaviour
{
    /// <summary>
    /// The flag is static, so it is shared by every instance, and while it is set Play does
    /// nothing.
    /// </summary>
    public static bool halt;

    public GameObject[] objects;
    public CinematicEventTemplate t;
    public ParticleSystem[] particleSystems;
    public bool hiddengui;

    public bool playing;

    public bool autoPlay;

    public bool isTriggerObject;

    public float triggerDistance = 5;

    void Start()
    {
        if (autoPlay)
        {
            Play();
        }
    }

    void Update()
    {
        if (!Player.HasInstance) return;
        // Triggers are checked only in normal state, so a running cutscene cannot start another.
        if (ServiceSingleton<GameManager>.I().currentState != GameManager.GameState.normal) return;

        if (isTriggerObject && HelperMonkey.FlattenedDistance(Player.instance.transform.position, transform.position) < triggerDistance)
        {
            Play();
            // The trigger is cleared so it fires once even before the object is destroyed.
            isTriggerObject = false;
        }
    }




    public void Play()
    {
        if (halt) return;
        Player.instance.navMeshAgent.isStopped = true;
        Player.instance.navMeshAgent.velocity = Vector3.zero;
        StartCoroutine(FullRoutine());
    }


    IEnumerator FullRoutine()
    {
        playing = true;
        ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene, 0f);
        // StartCoroutine with a string finds the method by name on this component, so routineName
        // must exactly match one of the IEnumerator methods here.
        yield return StartCoroutine(t.routineName);
        playing = false;
        RoutineEnded();
    }



    public void RoutineEnded()
    {
        CameraLerp.instance.DefaultState();
        CameraLerp.instance.ChangeTargetToPlayer();
        CameraLerp.instance.InstantSnapToState();
        ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.normal, 0f);
        Player.instance.navMeshAgent.isStopped = false;

        // Destroying the object ends the event, so each instance plays at most once.
        Destroy(gameObject);
    }

    public IEnumerator Cemetary()
    {
        var originalTarget = CameraLerp.instance.cameraTarget;
        CameraLerp.instance.ChangeTarget(objects[1].transform, false);
        CameraLerp.instance.SwitchState(t.cameraSettings[0]);
        CameraLerp.instance.InstantSnapToState();
        // values[2] is the delay before the tween, values[0] its duration, and values[1] extra
        // time held after it before the camera returns.
        yield return new WaitForSeconds(t.values[2]);
        objects[0].transform.ZKlocalEulersTo(new Vector3(0, 90, 0), t.values[0]).setAnimationCurve(t.curves[0]).start();
        yield return new WaitForSeconds(t.values[0] + t.values[1]);
        CameraLerp.instance.DefaultState();
        CameraLerp.instance.ChangeTarget(originalTarget, false);
        CameraLerp.instance.InstantSnapToState();
        yield return new WaitForSeconds(t.values[3]);
        // The rotation is reset only after the camera has left, so the snap back happens off
        // screen.
        objects[0].transform.localEulerAngles = Vector3.zero;
    }

    public IEnumerator Totem()
    {
        PlayParticleEffects();

        var originalTarget = CameraLerp.instance.cameraTarget;
        CameraLerp.instance.ChangeTarget(objects[1].transform, false);
        CameraLerp.instance.SwitchState(t.cameraSettings[0]);
        CameraLerp.instance.InstantSnapToState();
        yield return new WaitForSeconds(t.values[0]);
        objects[0].transform.ZKlocalPositionTo(new Vector3(0, t.values[1], 0), t.values[2]).setAnimationCurve(t.curves[0]).start();
        yield return new WaitForSeconds(t.values[3]);
        CameraLerp.instance.DefaultState();
        CameraLerp.instance.ChangeTarget(originalTarget, false);
        CameraLerp.instance.InstantSnapToState();
    }

    public IEnumerator SpawnOoblet()
    {

        // Waits one frame before reading the camera target.
        yield return null;
        Debug.Log(CameraLerp.instance.cameraTarget.transform);
        PlayParticleEffects();

        var originalTarget = CameraLerp.instance.cameraTarget;
        CameraLerp.instance.ChangeTarget(objects[0].transform, false);
        CameraLerp.instance.SwitchState(t.cameraSettings[0]);
        CameraLerp.instance.InstantSnapToState();

        yield return new WaitForSeconds(t.values[0]);

        CameraLerp.instance.SwitchState(t.cameraSettings[1]);

        yield return new WaitForSeconds(t.values[1]);

        // Shrinks this event's own object to zero.
        transform.ZKlocalScaleTo(Vector3.zero, t.values[2]).setAnimationCurve(t.curves[0]).start();

        yield return new WaitForSeconds(t.values[3]);
    }

    public void PlayParticleEffects()
    {
        for (int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].Play();
        }
    }


}
