/// <summary>
/// Picks which sprite list UIButton.ChangSprite indexes: feature buttons or tiles.
/// </summary>
public enum TypeButton
{
	bg_FeatureGamePlay,
	bg_Pikachu
}
