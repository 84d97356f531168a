using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's toolbox: small maths, array and list helpers, chance rolls, mesh and marker making, UI text and
/// sprite setting, and (through its one instance) short animations that need a coroutine.
/// </summary>
public class HelperMonkey : ManagerSingleton<HelperMonkey>
{
	/// <summary>
	/// An icon that flies across the screen from one point to another, then goes.
	/// </summary>
	public class ShotItem : MonoBehaviour
	{
		public float duration = 0.5f;
		Vector3 from;
		Vector3 to;

		/// <summary>
		/// The start and end of the flight, in world space (worldSpace) or screen space.
		/// </summary>
		public void SetPositions(Vector3 from, bool worldSpace, Vector3 to)
		{
			Camera cam = Camera.main;
			if (worldSpace && cam != null)
			{
				from = cam.WorldToScreenPoint(from);
				to = cam.WorldToScreenPoint(to);
			}
			this.from = from;
			this.to = to;
			transform.position = from;
		}

		public void Go_New(Sprite sprite, bool playSound)
		{
			Image image = GetComponentInChildren<Image>();
			if (image == null)
				image = gameObject.AddComponent<Image>();
			image.sprite = sprite;
			if (playSound)
				ServiceSingleton<AudioManager>.I().Play2D(AudioLibrary.Get().woosh);
			StartCoroutine(Fly());
		}

		IEnumerator Fly()
		{
			float t = 0f;
			while (t < 1f)
			{
				t = Mathf.Min(1f, t + Time.unscaledDeltaTime / duration);
				transform.position = Vector3.Lerp(from, to, t * t);
				yield return null;
			}
			Destroy(gameObject);
		}
	}

	#region numbers and vectors

	public static float FlattenedDistance(Vector3 a, Vector3 b)
	{
		a.y = 0f;
		b.y = 0f;
		return Vector3.Distance(a, b);
	}

	public static float BiggestNumber(float a, float b, float c)
	{
		return Mathf.Max(a, Mathf.Max(b, c));
	}

	public static Vector3 ClampMagnitude(Vector3 v, float max)
	{
		return Vector3.ClampMagnitude(v, max);
	}

	/// <summary>
	/// A vector with each chosen axis random in -1..1 and the others 0.
	/// </summary>
	public static Vector3 GetRandomVector3(bool x, bool y, bool z)
	{
		return new Vector3(x ? Random.Range(-1f, 1f) : 0f, y ? Random.Range(-1f, 1f) : 0f, z ? Random.Range(-1f, 1f) : 0f);
	}

	/// <summary>
	/// True with a chance of chance in outOf (3, 100 is three in a hundred).
	/// </summary>
	public static bool PercentBasedChance(float chance, float outOf = 100f)
	{
		return Random.Range(0f, outOf) < chance;
	}

	public static bool OutOfRange(int index, int length)
	{
		return index < 0 || index >= length;
	}

	/// <summary>
	/// 0xRRGGBB to an opaque colour.
	/// </summary>
	public static Color HexToColor(int hex)
	{
		return new Color(((hex >> 16) & 0xFF) / 255f, ((hex >> 8) & 0xFF) / 255f, (hex & 0xFF) / 255f, 1f);
	}

	public static bool PositionIsInsideRadii(NumberLibrary.Radius[] radii, Vector3 pos)
	{
		if (radii == null)
			return false;
		for (int i = 0; i < radii.Length; i++)
		{
			if (FlattenedDistance(radii[i].center, pos) < radii[i].radius)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Whether a world position is in front of the main camera and inside the screen.
	/// </summary>
	public static bool PositionIsOnScreen(Vector3 worldPos)
	{
		Camera cam = Camera.main;
		if (cam == null)
			return false;
		Vector3 p = cam.WorldToScreenPoint(worldPos);
		return p.z > 0f && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
	}

	#endregion

	#region arrays and lists

	public static List<T> ArrayToList<T>(T[] array)
	{
		return array == null ? new List<T>() : new List<T>(array);
	}

	/// <summary>
	/// The array at the new length: what fits is kept, new places are empty.
	/// </summary>
	public static T[] ResizeArray<T>(T[] array, int length)
	{
		T[] resized = new T[length];
		if (array != null)
			System.Array.Copy(array, resized, Mathf.Min(array.Length, length));
		return resized;
	}

	/// <summary>
	/// The element at index, or fallback when the array is null or the index is outside it.
	/// </summary>
	public static T SafeFetch<T>(int index, T[] array, T fallback = default(T))
	{
		if (array == null || OutOfRange(index, array.Length))
			return fallback;
		return array[index];
	}

	public static T SafeFetch_List<T>(int index, List<T> list)
	{
		if (list == null || OutOfRange(index, list.Count))
			return default(T);
		return list[index];
	}

	/// <summary>
	/// Shuffles the array in place.
	/// </summary>
	public static void RandomizeBuiltinArray<T>(T[] array)
	{
		for (int i = array.Length - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T tmp = array[i];
			array[i] = array[j];
			array[j] = tmp;
		}
	}

	/// <summary>
	/// The list with each value once, in the order first seen.
	/// </summary>
	public static List<T> ClearDuplicates<T>(List<T> list)
	{
		List<T> result = new List<T>();
		for (int i = 0; i < list.Count; i++)
		{
			if (!result.Contains(list[i]))
				result.Add(list[i]);
		}
		return result;
	}

	/// <summary>
	/// The list without its destroyed or null entries (null stays null).
	/// </summary>
	public static List<T> ClearNulls<T>(List<T> list) where T : Object
	{
		if (list == null)
			return null;
		List<T> result = new List<T>();
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null)
				result.Add(list[i]);
		}
		return result;
	}

	#endregion

	#region text

	/// <summary>
	/// The game's days count from 0 (as the save list reads them), so day 0 shows as "Day 1".
	/// </summary>
	public static string DayToString(int day)
	{
		return "Day " + (day + 1);
	}

	public static string DiscardRichText(string s)
	{
		return s == null ? null : Regex.Replace(s, "<[^>]*>", "");
	}

	/// <summary>
	/// A name made fit for an address: lower case, words joined by "-", nothing but letters and digits.
	/// </summary>
	public static string URLString(string s)
	{
		StringBuilder sb = new StringBuilder();
		foreach (char c in DiscardRichText(s).Trim().ToLowerInvariant())
		{
			if (char.IsLetterOrDigit(c))
				sb.Append(c);
			else if (char.IsWhiteSpace(c) && sb.Length > 0 && sb[sb.Length - 1] != '-')
				sb.Append('-');
		}
		return sb.ToString();
	}

	public static void SetText(string path, Transform root, string text)
	{
		root.Find(path).GetComponent<TMP_Text>().text = text;
	}

	public static void SetSprite(string path, Transform root, Sprite sprite, int maxSize)
	{
		Image image = root.Find(path).GetComponent<Image>();
		image.sprite = sprite;
		I().SpriteSizeClamped(image, maxSize);
	}

	#endregion

	#region objects

	public static GameObject MakeMesh(Mesh mesh)
	{
		return MakeMesh(mesh, null);
	}

	/// <summary>
	/// A new object drawing the mesh with the material (the environment swatch when none is given).
	/// </summary>
	public static GameObject MakeMesh(Mesh mesh, Material material)
	{
		if (material == null)
			material = GraphicsLibrary.Get().environmentSwatch;
		return MakeMesh_CustomMaterial(mesh, material);
	}

	/// <summary>
	/// As MakeMesh, with its own copy of the material showing the texture.
	/// </summary>
	public static GameObject MakeMesh(Mesh mesh, Texture2D texture, Material material)
	{
		GameObject go = MakeMesh(mesh, material);
		if (texture != null)
		{
			MeshRenderer mr = go.GetComponent<MeshRenderer>();
			Material own = new Material(mr.sharedMaterial);
			own.mainTexture = texture;
			mr.sharedMaterial = own;
		}
		return go;
	}

	public static GameObject MakeMesh_CustomMaterial(Mesh mesh, Material material)
	{
		GameObject go = new GameObject(mesh != null ? mesh.name : "mesh");
		go.AddComponent<MeshFilter>().sharedMesh = mesh;
		go.AddComponent<MeshRenderer>().sharedMaterial = material;
		return go;
	}

	/// <summary>
	/// A coloured marker sphere of the given diameter; with a lifetime above 0 it goes after that many seconds.
	/// </summary>
	public static GameObject DrawSphere(Vector3 position, Color color, float size, float lifetime = 0f)
	{
		Material mat = new Material(GraphicsLibrary.Get().environmentSwatch);
		mat.color = color;
		GameObject go = MakeMesh_CustomMaterial(DataLibrary.Get().sphere, mat);
		go.name = "sphere";
		go.transform.position = position;
		go.transform.localScale = Vector3.one * size;
		if (lifetime > 0f)
			Destroy(go, lifetime);
		return go;
	}

	/// <summary>
	/// A new flying icon (DataLibrary.inventoryIconForShooting); SetPositions then Go_New send it.
	/// </summary>
	public static ShotItem ShootInventoryItem()
	{
		GameObject prefab = DataLibrary.Get().inventoryIconForShooting;
		GameObject go = prefab != null ? Instantiate(prefab) : new GameObject("inventoryIconForShooting");
		ShotItem shot = go.GetComponent<ShotItem>();
		if (shot == null)
			shot = go.AddComponent<ShotItem>();
		return shot;
	}

	/// <summary>
	/// The look of a trade: the item flies from where it was traded to the bottom of the screen (the inventory),
	/// or from there to the trading place when the player gives it (toPlayer false).
	/// </summary>
	public static void GoodsExchange(CollectableItem item, PurchaseHook.Currency currency, Vector3 worldPos, bool toPlayer = true)
	{
		Camera cam = Camera.main;
		Vector3 place = cam != null ? cam.WorldToScreenPoint(worldPos) : worldPos;
		Vector3 inventory = new Vector3(Screen.width * 0.5f, 0f, 0f);
		ShotItem shot = ShootInventoryItem();
		if (toPlayer)
			shot.SetPositions(place, false, inventory);
		else
			shot.SetPositions(inventory, false, place);
		shot.Go_New(item.sprite, true);
	}

	#endregion

	#region UI

	/// <summary>
	/// Sizes the image to its sprite, scaled down so that its longer side is at most maxSize.
	/// </summary>
	public void SpriteSizeClamped(Image image, int maxSize)
	{
		if (image.sprite == null)
			return;
		Vector2 size = image.sprite.rect.size;
		float longest = Mathf.Max(size.x, size.y);
		if (longest > maxSize && longest > 0f)
			size *= maxSize / longest;
		image.rectTransform.sizeDelta = size;
	}

	/// <summary>
	/// A quick swell and settle of the object's scale (amount 1 swells it by a quarter).
	/// </summary>
	public void PopThis(Transform t, bool unscaledTime = false, float amount = 1f)
	{
		if (t == null)
			return;
		StartCoroutine(Pop(t, unscaledTime, amount));
	}

	IEnumerator Pop(Transform t, bool unscaledTime, float amount)
	{
		Vector3 baseScale = t.localScale;
		const float duration = 0.25f;
		float time = 0f;
		while (time < duration && t != null)
		{
			time += unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
			float k = Mathf.Sin(Mathf.Clamp01(time / duration) * Mathf.PI);
			t.localScale = baseScale * (1f + 0.25f * amount * k);
			yield return null;
		}
		if (t != null)
			t.localScale = baseScale;
	}

	/// <summary>
	/// Places a UI element at a screen position (plus offset), kept inside the screen less padding when clamp is
	/// set; with dontOverlapTargetPos, an element that would cover the position goes to its other side.
	/// </summary>
	public static void StayOnScreen(Canvas canvas, CanvasScaler scaler, RectTransform moveable, RectTransform sizeRect, Vector3 targetPos,
		Vector2 offset = default(Vector2), Vector2 padding = default(Vector2), Vector2 additionalSizing = default(Vector2), bool clamp = true, bool dontOverlapTargetPos = false)
	{
		float scale = canvas != null ? canvas.scaleFactor : 1f;
		Vector2 size = (sizeRect.rect.size + additionalSizing) * scale;
		Vector2 half = size * 0.5f;
		Vector2 pos = new Vector2(targetPos.x, targetPos.y) + offset * scale;
		if (clamp)
		{
			pos.x = Mathf.Clamp(pos.x, half.x + padding.x, Screen.width - half.x - padding.x);
			pos.y = Mathf.Clamp(pos.y, half.y + padding.y, Screen.height - half.y - padding.y);
		}
		if (dontOverlapTargetPos && Mathf.Abs(pos.x - targetPos.x) < half.x && Mathf.Abs(pos.y - targetPos.y) < half.y)
		{
			pos.y = targetPos.y >= Screen.height * 0.5f ? targetPos.y - half.y - padding.y : targetPos.y + half.y + padding.y;
		}
		Vector3 sizeOffset = sizeRect.position - moveable.position;
		moveable.position = new Vector3(pos.x, pos.y, moveable.position.z) - new Vector3(sizeOffset.x, sizeOffset.y, 0f);
	}

	#endregion
}
