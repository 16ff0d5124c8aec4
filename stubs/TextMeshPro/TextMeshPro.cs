// Stand-in for TextMesh Pro's 3D text (TMPro.TextMeshPro): the text, its colour and size, nothing drawn.
using UnityEngine;

namespace TMPro
{
	[RequireComponent(typeof(MeshRenderer))]
	public class TextMeshPro : MonoBehaviour
	{
		public string text = "";
		public Color color = Color.white;
		public float fontSize = 36f;
	}
}
