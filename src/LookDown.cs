/*
 * Each frame this object is aimed straight down. The euler offset is added, then the local
 * rotation is blended from identity by factorFromZero: 0 gives identity, 1 gives the full
 * rotation.
 */
using UnityEngine;

public class LookDown : MonoBehaviour
{
    public Vector3 offset;
    public float factorFromZero;

    void Start()
    {

    }

    void Update()
    {
        transform.LookAt(transform.position + Vector3.down);
        transform.rotation *= Quaternion.Euler(offset);
        // Quaternion.Lerp clamps factorFromZero to 0..1.
        transform.localRotation = Quaternion.Lerp(Quaternion.identity, transform.localRotation, factorFromZero);
    }
}
