using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes an object something the player can look at and act on: it hands the actions to its interactor (an
/// IInteractable component) and is found by position through a spatial index (moving ones through a list).
/// </summary>
public class Interactable : MonoBehaviour
{
	/// <summary>
	/// A spatial index of the interactables that stay put, in square cells on the ground plane (x, z).
	/// </summary>
	public class QuadTree
	{
		public float cellSize = 4f;
		readonly Dictionary<(int, int), List<Interactable>> cells = new Dictionary<(int, int), List<Interactable>>();
		readonly Dictionary<Interactable, (int, int)> cellOf = new Dictionary<Interactable, (int, int)>();

		(int, int) Cell(Vector2 p)
		{
			return (Mathf.FloorToInt(p.x / cellSize), Mathf.FloorToInt(p.y / cellSize));
		}

		public void Insert(Interactable i)
		{
			Remove(i);
			Vector3 p = i.transform.position;
			(int, int) c = Cell(new Vector2(p.x, p.z));
			List<Interactable> list;
			if (!cells.TryGetValue(c, out list))
			{
				list = new List<Interactable>();
				cells[c] = list;
			}
			list.Add(i);
			cellOf[i] = c;
		}

		public void Remove(Interactable i)
		{
			(int, int) c;
			if (cellOf.TryGetValue(i, out c))
			{
				cells[c].Remove(i);
				cellOf.Remove(i);
			}
		}

		public void Clear()
		{
			cells.Clear();
			cellOf.Clear();
		}

		/// <summary>
		/// Adds to results every interactable in the cells that the circle (centre on the ground plane) touches;
		/// large items reach further, so the search is one cell wider.
		/// </summary>
		public void Query(Vector2 centre, float radius, List<Interactable> results)
		{
			(int, int) min = Cell(centre - Vector2.one * (radius + cellSize));
			(int, int) max = Cell(centre + Vector2.one * (radius + cellSize));
			for (int x = min.Item1; x <= max.Item1; x++)
			{
				for (int y = min.Item2; y <= max.Item2; y++)
				{
					List<Interactable> list;
					if (cells.TryGetValue((x, y), out list))
						results.AddRange(list);
				}
			}
		}
	}

	public static QuadTree interactablesQuadTree = new QuadTree();
	public static List<Interactable> dynamicInteractables = new List<Interactable>();

	public MonoBehaviour interactor;
	public bool disabled;
	/// <summary>
	/// A thing that moves (an ooblet, a character): found through the list rather than the index.
	/// </summary>
	public bool dynamic;
	public bool largeItem;
	public Vector3 largeItemSize;
	public Transform tooltipHook;
	public bool highlighted;
	bool initialised;

	void Start()
	{
		if (!initialised)
			Init();
	}

	/// <summary>
	/// Registers the interactable with the input controller and the index; the interactor defaults to the first
	/// IInteractable on the object.
	/// </summary>
	public void Init()
	{
		initialised = true;
		if (interactor == null)
			interactor = GetComponent<IInteractable>() as MonoBehaviour;
		ManagerSingleton<InputController>.I().RegisterInteractable(this);
		if (dynamic)
		{
			if (!dynamicInteractables.Contains(this))
				dynamicInteractables.Add(this);
		}
		else
		{
			interactablesQuadTree.Insert(this);
		}
	}

	void OnDestroy()
	{
		dynamicInteractables.Remove(this);
		interactablesQuadTree.Remove(this);
	}

	public bool CanBeInteractedWith()
	{
		IInteractable i = interactor as IInteractable;
		return !disabled && i != null && i.CanBeInteractedWith();
	}

	public string[] FetchHeaders()
	{
		IInteractable i = interactor as IInteractable;
		return i == null ? new string[0] : i.FetchHeaders();
	}

	/// <summary>
	/// Distance on the ground plane; for a large item, to the edge of its footprint.
	/// </summary>
	public float GetProximityToPosition(Vector3 pos)
	{
		Vector3 centre = transform.position;
		if (!largeItem)
			return HelperMonkey.FlattenedDistance(centre, pos);
		float dx = Mathf.Max(0f, Mathf.Abs(pos.x - centre.x) - largeItemSize.x * 0.5f);
		float dz = Mathf.Max(0f, Mathf.Abs(pos.z - centre.z) - largeItemSize.z * 0.5f);
		return Mathf.Sqrt(dx * dx + dz * dz);
	}

	public Vector3 GetPositionForTooltip()
	{
		return tooltipHook != null ? tooltipHook.position : transform.position + Vector3.up;
	}

	/// <summary>
	/// Each frame: lit while the player looks at it, unless highlighting is switched off.
	/// </summary>
	public void UpdateInteractable(InputController ic, Rewired.Player controller)
	{
		DeveloperSettings dev = DeveloperSettings.Get();
		highlighted = ic.LookingAtInteractable(this) && CanBeInteractedWith() && !(dev != null && dev.disableInteractableHighlighting);
	}
}
