using UnityEngine;

/// <summary>
/// Shows one news item of the dev news: its content is a prefab placed in the panel's holder.
/// </summary>
public class UI_NewDevNews_NewsItem : UI_Panel
{
	public Transform holder;

	GameObject shown;

	public void Init(GameObject newsItemPrefab)
	{
		if (shown != null)
		{
			Destroy(shown);
		}
		shown = Instantiate(newsItemPrefab, holder);
	}

	void Update()
	{
		if (closing || ManagerSingleton<UIManager>.I().highestModal != this)
		{
			return;
		}
		InputController input;
		Rewired.Player player;
		InputController.GetInputObjects(out input, out player);
		if (input.CancelBtn(player))
		{
			BeginClose();
		}
	}
}
