using UnityEngine;
/// <summary>
/// Keyframe system for changing the Transform's MeshFilter's Shared Mesh to provide texture-based animation
/// </summary>
public class MeshAnimation : MonoBehaviour
{
    public Mesh[] meshes; //keyframes
    public float interval = 1f; //seconds between frames
    MeshFilter meshFilter;
    int i = 0; //current keyframe 
    float lastFrame; //time, in seconds, that the animation last changed keyframes
    public bool reverse; //animation will play in reverse

    void Awake()
    {
        meshFilter = GetComponent<MeshFilter>(); //bind meshFilter to appropriate component
    }

    void Update()
    {
        // The check is strictly greater. Only one keyframe advances per Update, however many
        // intervals have passed.
        if (Time.time > lastFrame + interval) //if enough time has passed...
        {
            lastFrame = Time.time; //timestamp
            // The current index is shown before it advances, so the first swap shows meshes[0]. An
            // empty meshes array throws here.
            meshFilter.sharedMesh = meshes[i]; //change sharedMesh
            if (reverse) i--; //decrement i when reversed, otherwise increment it...
            else i++;
            if (i > meshes.Length - 1) i = 0; //alternatively, set i to first frame if i is greater than keyframe count...
            if (i < 0) i = meshes.Length - 1; //alternatively, set i to last frame if i is less than zero.
        }
    }
}
