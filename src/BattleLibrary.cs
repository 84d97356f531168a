using System;
using UnityEngine;

/// <summary>
/// The look of battle cards: the card templates moves pick by index, and the 2D card backgrounds.
/// </summary>
[CreateAssetMenu(fileName = "BattleLibrary", menuName = "Scriptable/New Battle Library")]
public class BattleLibrary : ScriptableObject
{
	[Serializable]
	public class CardTemplate
	{
		public Texture texture;
		public Texture back;
		public Color textColor = Color.black;
		public Color stripColor = Color.white;
		public bool shiny;
	}

	public CardTemplate[] cardTemplates = new CardTemplate[0];
	public Sprite cardBg_twoDee;
	public Sprite cardBg_twoDee_foil;
	/// <summary>
	/// Gummies won for each opponent beaten.
	/// </summary>
	public int gummiesPerOpponent = 25;

	public static BattleLibrary Get()
	{
		return DataLibrary.Get().battleLibrary;
	}
}
