/*
 * ScriptableObject asset holding the editable list of ColorDef entries. It can look up an id by
 * name and build an RGB hex string for a list index.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameColor : ScriptableObject
{
	public List<ColorDef> colors;

	public GameColor()
	{
		colors = new List<ColorDef>();
    }

	/// <summary>
	/// The first entry whose name matches wins. Returns NONE (-1) when no entry matches.
	/// </summary>
	public int GetIndexByName(string name)
	{
		foreach (var c in colors) {
			if (c.name == name) {
				return c.id;
			}
			
		}
		return ColorsController.NONE;
	}

	/// <summary>
	/// colorIndex is a position in the list, not a colour id. Each 0–1 channel is scaled to 0–255
	/// and alpha is left out. Example: r=1, g=0.5, b=0 gives 255, 128 (127.5 rounds to even) and 0,
	/// so the result is "0xFF8000".
	/// </summary>
	public string GetColorHex(int colorIndex)
	{
		return string.Format ("0x{0:X2}{1:X2}{2:X2}", Mathf.RoundToInt(colors [colorIndex].r * 255f), 
		                                              Mathf.RoundToInt(colors [colorIndex].g * 255f), 
		                                              Mathf.RoundToInt(colors [colorIndex].b * 255f));
	}
}

[System.Serializable]
public class ColorDef{
	public int id;
	public string name;
	public float r;
	public float g;
	public float b;
	public float a;
	public bool darkText;

	public ColorDef(int id, string name, float r, float g, float b, float a, bool darkText)
	{
		this.id = id;
		this.name = name;
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
		this.darkText = darkText;
	}
}
