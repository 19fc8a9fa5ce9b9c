/// <summary>
/// Index into PopupController's text list: str_EndItem is entry 0.
/// </summary>
public enum TypeText
{
	str_EndItem
}
