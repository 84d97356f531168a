using UnityEngine;

/// <summary>
/// The grumboire's page tabs, one per page value (tabs[(int)page]); the tab of the open page stands out.
/// </summary>
public class GrumboireTabs : MonoBehaviour
{
	public Transform[] tabs;
	public float selectedScale = 1.2f;

	public void PageUpdate(UILibrary.GrumboirePage page)
	{
		for (int i = 0; i < tabs.Length; i++)
		{
			if (tabs[i] == null)
			{
				continue;
			}
			bool selected = i == (int)page;
			tabs[i].localScale = Vector3.one * (selected ? selectedScale : 1f);
			if (selected)
			{
				tabs[i].SetAsLastSibling();
			}
		}
	}
}
