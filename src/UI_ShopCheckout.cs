/// <summary>
/// The shop checkout; its texts are shared with other places that ask the player for energy.
/// </summary>
public class UI_ShopCheckout : UI_Panel
{
	public static TextObject notEnoughEnergy;

	public static void LocalizeStrings()
	{
		notEnoughEnergy = TextObject.Create("UI_ShopCheckout/notEnoughEnergy", "You don't have enough energy!");
	}
}
