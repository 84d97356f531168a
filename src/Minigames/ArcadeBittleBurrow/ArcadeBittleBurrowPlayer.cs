/*
 * Runs the player of the burrowing arcade minigame. Update reads move input, aims the digging
 * effect along the velocity and checks the player's height against the kill plane. FixedUpdate
 * applies a rolling torque, a sideways push and a downward speed taken from the manager's game
 * speed. Near the kill plane a coroutine slows time scale and holds it there. Moving away restores
 * normal time, and rising above the plane ends the game. A static field keeps one instance, and
 * the digging loop sound runs from Awake until death.
 */
using System.Collections;
using UnityEngine;

namespace Minigames.ArcadeBittleBurrow
{
    public class ArcadeBittleBurrowPlayer : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake; any later copy destroys itself, so other code can reach the live
        /// player through this field.
        /// </summary>
        public static ArcadeBittleBurrowPlayer instance;

        [SerializeField] private float rollTorque = 25f;
        [SerializeField] private float moveForce = 10f;
        /// <summary>
        /// Not read by any code here; vertical motion comes only from the velocity set in
        /// FixedUpdate.
        /// </summary>
        [SerializeField] private float gravity = -15f;
        [SerializeField] private float fallFactor = 1.5f;
        /// <summary>
        /// Offset from the camera's height. The player falls faster while above camera y plus this
        /// value, and at plain game speed once at or below it.
        /// </summary>
        [SerializeField] private float camYStop = -15f;

        [SerializeField] private Transform diggingFx;

        [SerializeField] private AudioSequence diggingSound;

        private Rigidbody mRigidbody;

        private AudioSource mDiggingSrc;

        private Vector3 moveDirection;
        [SerializeField] private AudioSequence impactSound;

        private Renderer mRenderer;

        /// <summary>
        /// Cached and reused as the yield value of every frame in the slow-time coroutine.
        /// </summary>
        private WaitForEndOfFrame mWait = new WaitForEndOfFrame();

        private void Awake()
        {
            if (instance != null)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;

            mRigidbody = GetComponent<Rigidbody>();
            // Built-in gravity is off because FixedUpdate overwrites vertical velocity every
            // physics step.
            mRigidbody.useGravity = false;

            mRenderer = GetComponentInChildren<Renderer>();

            // Keeps the returned source so Kill can destroy it and stop the looping dig sound.
            mDiggingSrc = ServiceSingleton<AudioManager>.I().Play2D(diggingSound.chain[0],
                diggingSound.volumeMultiplierForChain, diggingSound.pitchMultiplierForChain);
        }

        private void Update()
        {
            if (!CanMove())
                return;
            // While the quit menu exists, no input is read and the kill-plane checks are skipped;
            // moveDirection keeps its last value.
            if (UI_QuitMinigame.instance != null) return;

            var v = MiniGameManager.GetMiniGameMoveInput();

            moveDirection.x = v.x;
            moveDirection.y = v.y;

            // Vector3.back is passed as the up hint; the -90 degree turn that follows lines the
            // effect's own axis up with the direction of travel.
            diggingFx.LookAt(transform.position + mRigidbody.velocity.normalized, Vector3.back);
            diggingFx.Rotate(new Vector3(-90f, 0f, 0f));

            if (ArcadeBittleBurrowKillPlane.instance != null)
            {
                //if hit kill plane KillPlayer
                if (transform.position.y > ArcadeBittleBurrowKillPlane.instance.transform.position.y + 2f)
                    Kill();

                // Within 5 units below the plane the slow-down starts once; the null check stops
                // it restarting every frame. Lower than that, StopKill puts time scale back to 1.
                if (transform.position.y > ArcadeBittleBurrowKillPlane.instance.transform.position.y - 5f)
                {
                    if (mIEKill == null)
                    {
                        mIEKill = _SlowTime();
                        StartCoroutine(mIEKill);
                    }
                }
                else
                    StopKill();
            }
        }

        private void FixedUpdate()
        {
            // Torque uses the negated x input around the forward axis, so the body rolls the way
            // it is pushed.
            mRigidbody.AddTorque((transform.forward * -moveDirection.x) * rollTorque, ForceMode.Acceleration);

            mRigidbody.AddForce(Vector3.right * moveDirection.x * moveForce, ForceMode.VelocityChange);

            // Example with game speed 4 and fallFactor 1.5: above the threshold the player falls
            // at 6 units per second and closes in on the camera band; at or below it the player
            // falls at 4, matching the game.
            if (transform.position.y <= ArcadeBittleBurrowCamera.instance.transform.position.y + camYStop)
            {
                var vel = mRigidbody.velocity;
                var speed = ArcadeBittleBurrowManager.instance.GetGameSpeed();
                vel.y = -speed;
                mRigidbody.velocity = vel;
            }
            else
            {
                var vel = mRigidbody.velocity;
                var speed = ArcadeBittleBurrowManager.instance.GetGameSpeed();
                vel.y = -speed * fallFactor;
                mRigidbody.velocity = vel;
            }
        }

        private bool CanMove()
        {
            return true;
        }

        private void OnCollisionEnter(Collision collision)
        {
            ServiceSingleton<AudioManager>.I().PlaySequence(impactSound);
        }

        /// <summary>
        /// Non-null while the slow-time coroutine is running; StopKill uses it both to stop the
        /// coroutine and to know whether time scale needs resetting.
        /// </summary>
        private IEnumerator mIEKill;

        private void StopKill()
        {
            if (mIEKill != null)
            {
                StopCoroutine(mIEKill);
                mIEKill = null;
                Time.timeScale = 1f;
            }
        }

        /// <summary>
        /// Progress is measured in scaled Time.time, so the ramp stretches in real time as it slows
        /// things. After 0.25 scaled seconds p is 0.5 and time scale is about 0.665. Mathf.Lerp
        /// clamps p, so the last value is 0.33.
        /// </summary>
        IEnumerator _SlowTime()
        {
            var startTime = Time.time;
            var length = .5f;

            var p = 0f;
            while (p <= 1f)
            {
                var time = length - (Time.time - startTime);
                p = (length - time) / length;
                Time.timeScale = Mathf.Lerp(1f, .33f, p);
                yield return mWait;
            }

            // Never ends on its own, so mIEKill stays non-null and the slow-down is not started
            // again until StopKill.
            while (true)
            {
                yield return mWait;
            }
        }

        private void Kill()
        {
            if (mDiggingSrc != null)
            {
                Destroy(mDiggingSrc.gameObject);
                mDiggingSrc = null;
            }

            // Restores time scale to 1 before the manager's game-over runs.
            StopKill();

            ArcadeBittleBurrowManager.instance.GameOver();
        }
    }
}
