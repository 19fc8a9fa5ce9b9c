public class AnchorPoints
{
	// The screen size the board was designed for.
	public static float widthDefault = 720;
	public static float heightDefault = 1280;
}
