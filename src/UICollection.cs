using UnityEngine;

/// <summary>
/// A set of UI views kept loaded together (an addressable asset), so that the panels of a scene open without a load.
/// </summary>
public class UICollection : ScriptableObject
{
}
