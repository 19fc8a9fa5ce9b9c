// Stand-in for the TextMesh Pro package (TMPro): a text component that holds its text.
namespace TMPro
{
	public class TextMeshPro : UnityEngine.Component
	{
		public string text;
	}
}
