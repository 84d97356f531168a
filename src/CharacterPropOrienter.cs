/*
 * Copies match's world rotation onto this object every frame; match must be assigned or Update
 * throws.
 */
using UnityEngine;

public class CharacterPropOrienter : MonoBehaviour
{
    public Transform match;
    private Transform _transform;

    private void Awake()
    {
        _transform = transform;
    }

    private void Start()
    {

    }

    private void Update()
    {
        _transform.rotation = match.rotation;
    }
}
