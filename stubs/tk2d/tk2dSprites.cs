// Stand-in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite, tk2dClippedSprite): no art, only
// the sprite's name, colour, scale and sorting order.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	public string spriteName = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public int SortingOrder;

	public bool SetSprite(string name)
	{
		spriteName = name;
		return true;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50f, 50f);
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect = new Rect(0f, 0f, 1f, 1f);
}
