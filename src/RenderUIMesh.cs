using System.Collections;
using UnityEngine;

/// <summary>
/// Shows a 3D mesh (an item, an icon) inside a UI element: Render puts it on a child object, sized to fit the
/// element (times sizeMultiplier); End takes it away, shrinking it first when given a time.
/// </summary>
public class RenderUIMesh : MonoBehaviour
{
	public float sizeMultiplier = 1f;
	/// <summary>
	/// The turn a mesh is shown at (a three-quarter view), unless FaceForward.
	/// </summary>
	public Vector3 displayRotation = new Vector3(-20f, 30f, 0f);

	GameObject rendered;
	Coroutine ending;

	/// <summary>
	/// With no material, the item swatch shows tex (if any).
	/// </summary>
	public void Render(Mesh mesh, Material material, Texture tex = null)
	{
		StopEnding();
		if (rendered == null)
		{
			rendered = new GameObject("renderedMesh", typeof(MeshFilter), typeof(MeshRenderer));
			rendered.layer = gameObject.layer;
			rendered.transform.SetParent(transform, false);
		}
		if (material == null)
		{
			material = new Material(GraphicsLibrary.Get().biggerSwatch);
			if (tex != null)
			{
				material.mainTexture = tex;
			}
		}
		rendered.GetComponent<MeshFilter>().sharedMesh = mesh;
		rendered.GetComponent<MeshRenderer>().sharedMaterial = material;
		rendered.transform.localPosition = Vector3.zero;
		rendered.transform.localRotation = Quaternion.Euler(displayRotation);
		rendered.transform.localScale = Vector3.one * FitScale(mesh) * sizeMultiplier;
	}

	/// <summary>
	/// The scale at which the mesh's largest side spans the element's smaller side.
	/// </summary>
	float FitScale(Mesh mesh)
	{
		RectTransform rt = transform as RectTransform;
		if (mesh == null || rt == null)
		{
			return 1f;
		}
		Vector3 size = mesh.bounds.size;
		float largest = Mathf.Max(size.x, Mathf.Max(size.y, size.z));
		if (largest <= 0f)
		{
			return 1f;
		}
		return Mathf.Min(rt.sizeDelta.x, rt.sizeDelta.y) / largest;
	}

	/// <summary>
	/// Turns the shown mesh to face straight out of the UI.
	/// </summary>
	public void FaceForward()
	{
		if (rendered != null)
		{
			rendered.transform.localRotation = Quaternion.identity;
		}
	}

	public GameObject GetRendereredMesh()
	{
		return rendered;
	}

	public bool IsRendered()
	{
		return rendered != null && ending == null;
	}

	public void End(float shrinkTime = 0f)
	{
		StopEnding();
		if (rendered == null)
		{
			return;
		}
		if (shrinkTime <= 0f || !gameObject.activeInHierarchy)
		{
			Destroy(rendered);
			rendered = null;
			return;
		}
		ending = StartCoroutine(Shrink(shrinkTime));
	}

	void StopEnding()
	{
		if (ending != null)
		{
			StopCoroutine(ending);
			ending = null;
		}
	}

	IEnumerator Shrink(float time)
	{
		Vector3 from = rendered.transform.localScale;
		for (float t = 0f; t < time; t += Time.unscaledDeltaTime)
		{
			rendered.transform.localScale = Vector3.Lerp(from, Vector3.zero, t / time);
			yield return null;
		}
		Destroy(rendered);
		rendered = null;
		ending = null;
	}
}
