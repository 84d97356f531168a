/*
 * Each frame turns one grass transform to face the camera's flattened forward, stepping through
 * the shuffled array, so with n grasses each one is refreshed every n frames.
 */
using UnityEngine;

public class FaceForward : MonoBehaviour
{
    public Transform[] grasses;
    private float lastTick;
    private int i;

    void Start()
    {
        HelperMonkey.RandomizeBuiltinArray(grasses);
    }

    void Update()
    {
        lastTick = Time.time;

        var forward = Camera.main.transform.forward;
        forward.y = 0;

        i++;
        if (i >= grasses.Length)
        {
            i = 0;
        }

        grasses[i].forward = forward;
    }
}
