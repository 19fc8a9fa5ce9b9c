/// <summary>
/// Object names of the game's buttons; PlayScene names its buttons with these, and Program finds
/// them by name.
/// </summary>
public class NameButtonInGame
{
	public const string Replay = "Replay";
	public const string BackHome = "BackHome";
	public const string B_Share = "B_Share";
	public const string PauseGame = "PauseGame";
	public const string OffShopItem = "OffShopItem";
	public const string ChangePositionMap = "ChangePositionMap";
	public const string FindPikachuCanEat = "FindPikachuCanEat";
	public const string ShopItem = "ShopItem";
}
