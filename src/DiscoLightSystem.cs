/*
 * Drives a ring of spot lights with cones. Start clones srcLight around its parent, with the count
 * depending on quality, then two coroutines run for good. Tick calls Tock at a beat-scaled
 * interval to choose which lights are on, their colours and where they aim. RegularTick checks
 * once a second whether to switch to a random State at the next Tock. Update eases each light's
 * rotation and brightness toward those targets at the current State's speeds. Lights can be
 * pointed at given objects, and are forced off while paused or in listed game states.
 */
using System.Collections;
using UnityEngine;

public class DiscoLightSystem : MonoBehaviour
{
    public GameManager.GameState[] dontUseDuringModes;
    public Transform discoDown;
    public bool notForBattle;
    public Color[] colors;
    public DiscoLight[] discoLights;
    public GameObject srcLight;
    public bool somethingFocusedOn;
    public float radius;
    private State currentState;
    public State[] states;
    public float chanceOfChangeState;
    /// <summary>
    /// Static cache shared by all instances; a destroyed object compares equal to null in Unity, so
    /// BattleArena searches again after it is gone.
    /// </summary>
    private static DiscoLightSystem battleArena;
    private bool readyToChangeState;
    public NumberLibrary.MinMax angleR;
    public bool paused;

    [System.Serializable]
    public class State
    {
        public float movementLerpSpeed;
        public float fadeLerpSpeed;
        public float tickTime;

        public float TickTime()
        {
            // Scales tickTime by 120 / BPM: at 120 BPM it is unchanged, and tickTime 0.5 at 140
            // BPM gives about 0.43 s.
            return tickTime * (120f / ManagerSingleton<MusicManager>.I().currentBPM);
        }
    }

    public enum Mode
    {
        bright,
        dim,
        off
    }

    [System.Serializable]
    public class DiscoLight
    {
        public Light light;
        /// <summary>
        /// This is the target state; onAmount fades toward it in Lerp.
        /// </summary>
        public bool enabled;
        public Transform focusedOn;
        public Mode mode;
        public MeshRenderer cone;
        public Vector3 lookPos;
        public float onAmount;
        private Material coneMat;
        public bool lookDown;

        public void Off()
        {
            enabled = false;
        }

        public void Color(UnityEngine.Color c)
        {
            enabled = true;
            light.color = c;
        }

        bool AllowPixelLightsInBattle()
        {
            return MetaManager.GetCurrentQuality() == MetaManager.Quality.pc_fantastic;
        }

        void ApplyOnAmount()
        {
            // Below 0.1 counts as off; the real light shows only on the top quality level, while
            // the cone shows at any quality.
            bool isOn = onAmount > 0.1f;
            light.enabled = AllowPixelLightsInBattle() && isOn;
            cone.enabled = isOn;

            if (!isOn) return;

            light.intensity = 3f * onAmount;
            // The cone is tinted at 20 percent of the light colour, scaled by how far the fade has
            // reached.
            SetMatColor(light.color * 0.2f * onAmount);
        }

        void SetMatColor(UnityEngine.Color color)
        {
            GetConeMat().SetColor("_TintColor", color);
        }

        Material GetConeMat()
        {
            // A per-light copy of the material is made on first use, so tinting one cone leaves
            // the other cones' shared material unchanged.
            if (coneMat == null)
            {
                coneMat = Instantiate(cone.sharedMaterial);
                cone.sharedMaterial = coneMat;
            }
            return coneMat;
        }

        public void LookInward(float distance, Vector3 centrePoint, Transform dd)
        {
            lookDown = false;
            var from = light.transform.position;
            // Aims between a point 4 units below the light and discoDown, with distance as the
            // lerp fraction.
            from -= Vector3.up * 4f;
            var to = dd.position;
            lookPos = Vector3.Lerp(from, to, distance);
        }

        public void Lerp(float lerpSpeed, float fadeLerp)
        {
            if (lookDown)
            {
                lookPos = light.transform.position + Vector3.down;
            }

            Quaternion targetRotation;
            // A focus target overrides both lookPos and lookDown.
            if (focusedOn != null)
            {
                targetRotation = Quaternion.LookRotation(focusedOn.position - light.transform.position);
            }
            else
            {
                targetRotation = Quaternion.LookRotation(lookPos - light.transform.position);
            }

            light.transform.rotation = Quaternion.Lerp(light.transform.rotation, targetRotation, Time.deltaTime * lerpSpeed);
            onAmount = Mathf.Lerp(onAmount, enabled ? 1f : 0f, Time.deltaTime * fadeLerp);
            ApplyOnAmount();
        }

        public void LookDown()
        {
            lookDown = true;
        }
    }

    void Start()
    {
        // Overwrites the first two states' tick times on start, so states needs at least two
        // entries.
        states[0].tickTime = 0.5f;
        states[1].tickTime = 1f;
        MakeLights();
        StartCoroutine(Tick());
        StartCoroutine(RegularTick());
    }

    int NumberOfLights()
    {
        switch (MetaManager.GetCurrentQuality())
        {
            case MetaManager.Quality.pc_fastest:
            case MetaManager.Quality.pc_fast:
            case MetaManager.Quality.pc_simple:
            case MetaManager.Quality.nintendoSwitch:
                return 6;
            case MetaManager.Quality.pc_good:
                return 10;
            default:
                return 14;
        }
    }

    void MakeLights()
    {
        discoLights = new DiscoLight[NumberOfLights()];

        for (int i = 0; i < discoLights.Length; i++)
        {
            discoLights[i] = new DiscoLight();
            var lightTransform = Instantiate(srcLight).transform;
            lightTransform.parent = srcLight.transform.parent;
            // Spaces lights evenly on the circle: six lights sit 60 degrees apart at radius.
            lightTransform.localPosition = Quaternion.Euler(0, i * (360f / discoLights.Length), 0) * (Vector3.forward * radius);
            discoLights[i].light = lightTransform.gameObject.GetComponent<Light>();
            // srcLight needs a child named cone with a MeshRenderer.
            discoLights[i].cone = discoLights[i].light.transform.Find("cone").gameObject.GetComponent<MeshRenderer>();
        }
    }

    IEnumerator Tick()
    {
        while (true)
        {
            Tock();
            // Tock runs before the first wait, so currentState is set before TickTime reads it;
            // Update skips until then.
            yield return new WaitForSeconds(currentState.TickTime());
        }
    }

    IEnumerator RegularTick()
    {
        while (true)
        {
            RegularTock();
            yield return new WaitForSeconds(1f);
        }
    }

    void RegularTock()
    {
        if (HelperMonkey.PercentBasedChance(chanceOfChangeState, 100f))
        {
            readyToChangeState = true;
        }
    }

    public static DiscoLightSystem BattleArena()
    {
        if (battleArena != null) return battleArena;

        var systems = FindObjectsOfType<DiscoLightSystem>();

        // A lone system is used even if marked notForBattle.
        if (systems.Length == 1)
        {
            battleArena = systems[0];
            return battleArena;
        }

        for (int i = 0; i < systems.Length; i++)
        {
            if (!systems[i].notForBattle)
            {
                battleArena = systems[i];
                return battleArena;
            }
        }

        return null;
    }

    public void FocusOnThese<T>(T[] objects) where T : MonoBehaviour
    {
        somethingFocusedOn = true;
        // Shuffling makes the focused lights a random subset; objects beyond the light count are
        // skipped.
        HelperMonkey.RandomizeBuiltinArray(discoLights);

        for (int i = 0; i < objects.Length; i++)
        {
            if (HelperMonkey.OutOfRange(i, discoLights.Length)) continue;
            if (discoLights[i] == null) continue;
            if (objects[i] == null) continue;

            discoLights[i].focusedOn = objects[i].transform;
        }
    }

    public void FocusOnNothing()
    {
        somethingFocusedOn = false;
        for (int i = 0; i < discoLights.Length; i++)
        {
            discoLights[i].focusedOn = null;
        }
    }

    Color GetRandomColor(bool darken)
    {
        return colors[Random.Range(0, colors.Length)] * (darken ? 0.5f : 1f);
    }

    void Update()
    {
        if (currentState == null) return;

        foreach (var discoLight in discoLights)
        {
            discoLight.Lerp(currentState.movementLerpSpeed, currentState.fadeLerpSpeed);
        }
    }

    public void Pause()
    {
        // Toggles, so a second call resumes.
        paused = !paused;
    }

    void ChangeState()
    {
        readyToChangeState = false;
        currentState = states[Random.Range(0, states.Length)];
    }

    void Tock()
    {
        if (readyToChangeState || currentState == null)
        {
            ChangeState();
        }

        // Only shuffled slots 0 and 1 light up unless focused: with six lights and nothing
        // focused, two are bright and four off.
        int lastLitIndex = 1;

        HelperMonkey.RandomizeBuiltinArray(discoLights);

        for (int i = 0; i < discoLights.Length; i++)
        {
            var discoLight = discoLights[i];
            discoLight.mode = Mode.off;

            if (discoLight.focusedOn != null)
            {
                discoLight.mode = Mode.bright;
            }
            else if (somethingFocusedOn)
            {
                discoLight.mode = i <= lastLitIndex ? Mode.dim : Mode.off;
            }
            else
            {
                discoLight.mode = i <= lastLitIndex ? Mode.bright : Mode.off;
            }

            // When paused or in a listed game state, every light is forced off, including focused
            // ones.
            if (!ModeCheck())
            {
                discoLight.mode = Mode.off;
            }

            if (discoLight.mode == Mode.off)
            {
                discoLight.Off();
            }
            else
            {
                var color = GetRandomColor(discoLight.mode == Mode.dim);
                discoLight.Color(color);

                // Lights look straight down 90 times in 100, otherwise they aim inward.
                if (HelperMonkey.PercentBasedChance(90f, 100f))
                {
                    discoLight.LookDown();
                }
                else
                {
                    discoLight.LookInward(angleR.Get(), transform.position, discoDown);
                }
            }
        }
    }

    bool ModeCheck()
    {
        if (paused) return false;
        if (dontUseDuringModes == null) return true;

        for (int i = 0; i < dontUseDuringModes.Length; i++)
        {
            if (dontUseDuringModes[i] == ServiceSingleton<GameManager>.I().currentState)
            {
                return false;
            }
        }

        return true;
    }
}
