using UnityEngine;

/// <summary>
/// A marked spot in a scene where a character stands to take part in an interaction (its position and facing).
/// </summary>
public class InteractionHook : MonoBehaviour
{
}
