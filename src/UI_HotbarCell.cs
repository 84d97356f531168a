using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of the hotbar: the item in it (its mesh and how many), the key number that picks it, and its
/// background coloured when it is the selected cell.
/// </summary>
public class UI_HotbarCell : MonoBehaviour
{
	public Image bg;
	public RenderUIMesh icon;
	public TMP_Text amount;
	public TMP_Text number;
	public Color normalColour = Color.white;
	public Color selectedColour = Color.yellow;

	[System.NonSerialized]
	public bool isSelected;
	[System.NonSerialized]
	public int index;

	/// <summary>
	/// inventoryNumber is the key shown on the cell; -1 shows none.
	/// </summary>
	public void Setup(int cellIndex, int inventoryNumber)
	{
		index = cellIndex;
		number.text = inventoryNumber >= 0 ? inventoryNumber.ToString() : "";
	}

	public void DrawEmpty()
	{
		icon.End();
		amount.text = "";
		DrawSelection();
	}

	public void DrawItem(InventoryCell cell)
	{
		cell.template.RenderUIMesh(icon);
		amount.text = cell.amt > 1 ? cell.amt.ToString() : "";
		DrawSelection();
	}

	void DrawSelection()
	{
		bg.color = isSelected ? selectedColour : normalColour;
	}
}
