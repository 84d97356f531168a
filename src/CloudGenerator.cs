/*
 * Builds a ring of clouds in Awake. Each of num clouds gets a random direction whose vertical part
 * comes from sphereyHeight, is pushed out to a random radius and gets a random mesh. Its size
 * follows the coverage curve. Clouds are parented under a cloudParent child that spins slowly and
 * can be squashed or lifted as a group. It also spawns the airShinies prefab, which Update bobs up
 * and down.
 */
using UnityEngine;

public class CloudGenerator : MonoBehaviour
{



    public int num = 100;
    public NumberLibrary.MinMax sphereyHeight = new NumberLibrary.MinMax(0, 0.5f);
    public NumberLibrary.MinMax radius = new NumberLibrary.MinMax(400, 600);
    public NumberLibrary.MinMax size = new NumberLibrary.MinMax(10, 15);

    public AnimationCurve cloudCoverageCurve = AnimationCurve.Linear(0, 0, 1, 1);
    public float heightMultiplier = 0.4f;
    public float squashAllAsGroupMultiplier = 1;
    public bool guiHidden;
    public bool cloudsCastShadows;
    public float offsetY;
    private Transform _transform;

    public Transform airShinies;
    public float amplitude = 70f, ySpeed = 10f, offset = 70f;


    void Awake()
    {
        _transform = transform;
        Go();
    }

    void Go()
    {
        // An existing cloudParent is reused, so new clouds are added beside any already under it.
        Transform cloudParent = _transform.Find("cloudParent");

        if (cloudParent == null)
        {
            cloudParent = new GameObject("cloudParent").transform;
            cloudParent.SetParent(_transform, false);
        }

        var lib = GraphicsLibrary.Get();

        for (int i = 0; i < num; ++i)
        {
            Vector3 dir = HelperMonkey.GetRandomVector3(true, true, true);
            // Replacing y before normalizing sets the elevation: a y that is small next to the
            // horizontal part keeps clouds near the horizon.
            dir.y = sphereyHeight.Get();
            dir = dir.normalized * radius.Get();

            var go = HelperMonkey.MakeMesh_CustomMaterial(lib.clouds[Random.Range(0, lib.clouds.Length)], lib.cloudsMaterial);

            go.transform.position = _transform.position + dir;
            go.transform.parent = cloudParent;
            var scale = GetScale();
            // Only height is scaled down, so clouds are flatter than they are wide.
            scale.y = scale.y * heightMultiplier;
            go.transform.localScale = scale;

            if (!cloudsCastShadows)
            {
                go.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }

            go.transform.eulerAngles = new Vector3(0, Random.Range(0, 360f), 0);
        }

        airShinies = Instantiate(lib.airShinies).transform;
        airShinies.parent = _transform;


        // The guard keeps a second SpinAThing from being added to a reused parent.
        if (cloudParent.GetComponent<SpinAThing>() == null)
        {
            var st = cloudParent.gameObject.AddComponent<SpinAThing>();
            st.speed = 0.5f;
            st.useScaledTime = true;
        }

        cloudParent.transform.localScale = new Vector3(1, squashAllAsGroupMultiplier, 1);

        cloudParent.transform.position += Vector3.up * offsetY;
    }


    public Vector3 GetScale()
    {
        float x = Random.Range(0, 1f);
        // The curve reshapes a uniform random value into a size bias: with the default 10 to 15
        // range, a curve output of 0.5 gives size 12.5.
        float y = cloudCoverageCurve.Evaluate(x);

        return Vector3.one * Mathf.Lerp(size.min, size.max, y);
    }

    void DeleteClouds()
    {
        if (_transform.Find("cloudParent") != null)
        {
            Destroy(_transform.Find("cloudParent").gameObject);
        }
    }


    void Update()
    {
        if (airShinies != null)
        {

            // With the defaults, local y swings between 0 and 140, which is offset 70 plus or
            // minus amplitude 70.
            Vector3 pos = Vector3.up * amplitude * Mathf.Sin(ySpeed * Time.time);

            pos.y += offset;

            airShinies.localPosition = pos;
        }

    }

}
