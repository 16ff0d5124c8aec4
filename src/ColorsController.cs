/*
 * Maps integer colour ids to Unity colours and dark-label flags built from a ColorDef list. The
 * negative constants mark special dot types that have no entry in these maps.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class ColorsController
{
	public const int NONE = -1;
	public const int RAINBOW = -2;
	public const int ERASER = -3;
	public const int SMILE = -4;

	public const int ID_STANDARD = 0;
	public const int ID_YELLOW = 1;
	public const int ID_GREEN = 2;
	public const int ID_RED = 6;

	Dictionary<int, Color> colors;
	Dictionary<int, bool> darkTexts;

	public ColorsController(List<ColorDef> defs)
	{
		Init (defs);
	}

	void Init(List<ColorDef> defs)
	{
		colors = new Dictionary<int, Color> ();
		darkTexts = new Dictionary<int, bool> ();

		for (int i = 0; i < defs.Count; i++) {
			// Dictionary.Add throws on a duplicate key, so every ColorDef id must be unique.
			colors.Add (defs[i].id, new Color (defs[i].r, defs[i].g, defs[i].b, defs[i].a));
			darkTexts.Add (defs [i].id, defs [i].darkText);
		}
	}

	public Color GetColorByName(int id)
	{
		Color ret;
		if(colors.TryGetValue(id, out ret))
		{
			return ret;
		}
		// Ids with no entry, including the negative specials, give fully transparent black.
		return new Color(0,0,0,0);
	}

	public bool IsDarkLabel(int id)
	{
		bool ret;
		if(darkTexts.TryGetValue(id, out ret))
		{
			return ret;
		}
		// Ids with no entry default to a dark label.
		return true;
	}

	public int GetRandomColor(int count)
	{
		// Random.Range with ints excludes the upper bound, so this picks the entry at enumeration
		// position 1 to count and skips position 0. Example: count 3 yields the key at position 1,
		// 2 or 3.
		return colors.ElementAt (Random.Range (1, count + 1)).Key;
    }
}
