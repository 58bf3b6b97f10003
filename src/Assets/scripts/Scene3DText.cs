/*
 * Builds a row of 3D text from per-character prefabs loaded from Resources under Prefabs/Common,
 * and returns one new parent transform that holds them. Two static tables map each supported
 * character, looked up in upper case, either to a prefab name or to a base name plus an accent
 * prefab name. Loaded prefabs are cached by name and instantiated once per glyph. The main
 * overload walks the text left to right, moving a running x by each glyph's rendered width plus a
 * gap, then positions and scales the parent for alignment and an optional width limit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using model;

public class Scene3DText
{
	
	/// <summary>
	/// NONE keeps the prefab materials and ALL uses only the first entry. WORD moves to the next
	/// entry after each space, CHAR after each non-space character, and both wrap back to the
	/// start.
	/// </summary>
	public enum MaterialTarget
	{
		NONE, ALL, WORD, CHAR
	}
	
	/// <summary>
	/// Accented upper-case letters map to "baseName,accentName"; both parts are rendered at the
	/// same x.
	/// </summary>
	static IDictionary<char, string> specials = new Dictionary<char, string>();
	static IDictionary<char, string> chars = new Dictionary<char, string>();
	/// <summary>
	/// Shared by every call, keyed by part name. A name whose prefab fails to load is not cached,
	/// so it is loaded again each time.
	/// </summary>
	static IDictionary<string, Transform> charsObjs = new Dictionary<string, Transform>();
	
	static readonly float X_GAP = 0.125f;
	static readonly float X_SPACE = 0.5f;
	/// <summary>
	/// Used for glyphs whose upper-case form differs from the original character; their gap shrinks
	/// by the same ratio and they move Z_LOWER along z.
	/// </summary>
	static readonly float R_LOWER = 0.8f;
	static readonly float Z_LOWER = -.1f;
	
	/// <summary>
	/// Keys are upper case because every lookup uses the upper-cased text.
	/// </summary>
	static Scene3DText()
	{
		// normal chars
		chars.Add('!', "33");
		chars.Add('"', "34");
		chars.Add('(', "40");
		chars.Add(')', "41");
		chars.Add('*', "42");
		chars.Add('+', "43");
		chars.Add(',', "44");
		chars.Add('-', "45");
		chars.Add('.', "46");
		chars.Add('/', "47");
		chars.Add('0', "48");
		chars.Add('1', "49");
		chars.Add('2', "50");
		chars.Add('3', "51");
		chars.Add('4', "52");
		chars.Add('5', "53");
		chars.Add('6', "54");
		chars.Add('7', "55");
		chars.Add('8', "56");
		chars.Add('9', "57");
		chars.Add(':', "58");
		chars.Add(';', "59");
		chars.Add('<', "60");
		chars.Add('=', "61");
		chars.Add('>', "62");
		chars.Add('?', "63");
		chars.Add('A', "65");
		chars.Add('B', "66");
		chars.Add('C', "67");
		chars.Add('D', "68");
		chars.Add('E', "69");
		chars.Add('F', "70");
		chars.Add('G', "71");
		chars.Add('H', "72");
		chars.Add('I', "73");
		chars.Add('J', "74");
		chars.Add('K', "75");
		chars.Add('L', "76");
		chars.Add('M', "77");
		chars.Add('N', "78");
		chars.Add('O', "79");
		chars.Add('P', "80");
		chars.Add('Q', "81");
		chars.Add('R', "82");
		chars.Add('S', "83");
		chars.Add('T', "84");
		chars.Add('U', "85");
		chars.Add('V', "86");
		chars.Add('W', "87");
		chars.Add('X', "88");
		chars.Add('Y', "89");
		chars.Add('Z', "90");
		chars.Add('\\', "92");
		chars.Add('_', "95");
		chars.Add('|', "124");
		chars.Add('Ç', "128");
		// specials
		specials.Add('Á', "65,A1");
		specials.Add('À', "65,A2");
		specials.Add('Ã', "65,A3");
		specials.Add('Â', "65,A4");
		specials.Add('É', "69,A1");
		specials.Add('È', "69,A2");
		specials.Add('Ẽ', "69,A3");
		specials.Add('Ê', "69,A4");
		specials.Add('Í', "73,A1");
		specials.Add('Ì', "73,A2");
		specials.Add('Ĩ', "73,A3");
		specials.Add('Î', "73,A4");
		specials.Add('Ó', "79,A1");
		specials.Add('Ò', "79,A2");
		specials.Add('Õ', "79,A3");
		specials.Add('Ô', "79,A4");
		specials.Add('Ú', "85,A1");
		specials.Add('Ù', "85,A2");
		specials.Add('Ũ', "85,A3");
		specials.Add('Û', "85,A4");
	}

	
	public static Transform Create3DText(string text)
	{
		return Create3DText(text, Vector3.one, null, MaterialTarget.NONE, EAlign.CENTER, 0, 0);
	}
	
	/// <summary>
	/// Wraps the single material in a list and applies it to every glyph.
	/// </summary>
	public static Transform Create3DText(string text, Vector3 scale, Material material)
	{
		List<Material> materials = new List<Material>();
		materials.Add(material);
		return Create3DText(text, scale, materials, MaterialTarget.ALL, EAlign.CENTER, 0, 0);
	}
	
	/// <summary>
	/// When target is not NONE, materials must hold at least one entry, because it is indexed by
	/// matIndex and wrapped by its Count.
	/// </summary>
	public static Transform Create3DText(string text, Vector3 scale, List<Material> materials, MaterialTarget target, EAlign align, int layer, float maxWidth)
	{
		Transform parent = new GameObject("Text_" + text).transform;
		
		// Starting one gap to the left cancels the gap added before the first glyph, so the first
		// glyph's left edge lands at x = 0.
		float x = -X_GAP;
		
		List<Transform> list = new List<Transform>();
		int matIndex = 0;
		char[] chars = text.ToCharArray();
		// The upper-cased copy drives table lookups and lower-case detection, sharing index i with
		// chars.
		char[] charsUC = text.ToUpper().ToCharArray();
		
		List<string> charParts = new List<string>();
		
		for(int i = 0; i < chars.Length; i++)
		{
			charParts.Clear();
			
			char c = chars[i];
			
			// A space only adds width; no object is created for it.
			if(c == ' ')
			{
				x += X_SPACE;
				if(target == MaterialTarget.WORD)
				{
					matIndex++;
					if(matIndex >= materials.Count)
					{
						matIndex = 0;
					}
				}
			}
			else
			{
				char cUC = charsUC[i];
				bool isLower = c != cUC;
				int rotIndex = 0;
				byte charCode = 0;
				string accent = string.Empty;
				
				// Inverted marks reuse the '?' and '!' prefab names, turned 180 degrees about z
				// and pushed a further 0.2 along z.
				if(cUC == '¿')
				{
					charCode = 63;
					rotIndex = 180;
				}
				else if(cUC == '¡')
				{
					charCode = 33;
					rotIndex = 180;
				}
				else if(specials.ContainsKey(cUC))
				{
					string[] cs = specials[cUC].Split(',');
					charCode = byte.Parse(cs[0]);
					accent = cs[1];
				}
				else if(Scene3DText.chars.ContainsKey(cUC))
				{
					charCode = byte.Parse(Scene3DText.chars[cUC]);
				}
				
				charParts.Add(charCode.ToString());
				if(!string.Empty.Equals(accent))
				{
					charParts.Add(accent);
				}
				
				// Only the first part that loads moves x and sets charW, so an accent part sits at
				// the same centre as its base letter.
				bool addGap = true;
				float charW = 0;
				foreach(string s in charParts)			
				{
					Transform charTransform = null;
					
					if(charsObjs.ContainsKey(s))
					{
						charTransform = charsObjs[s];
					}
					else
					{
						GameObject charObj = Resources.Load("Prefabs/Common/" + s) as GameObject;
						if(charObj == null)
						{
							continue;
						}
						charTransform = charObj.transform;
						charsObjs.Add(s, charTransform);
					}
					
					
					float charZ = 0;
					float charGap = X_GAP;
					
					// Each glyph is a new instance; the cached transform only serves as the
					// template.
					charTransform = Transform.Instantiate(charTransform);
					
					if(isLower)
					{
						charTransform.localScale *= R_LOWER;
						charZ = Z_LOWER;
						charGap = X_GAP * R_LOWER;
					}	
					
					if(rotIndex != 0)
					{
						charTransform.Rotate(new Vector3(0, 0, rotIndex));
						charZ -= 0.2f;
					}
										
					charTransform.name = "Text" + s;
					
					if(layer > 0)
					{
						charTransform.gameObject.layer = layer;
					}
					
					if(addGap)
					{
						// Bounds are measured on the instance after scaling and rotation, so
						// lower-case glyphs advance by their reduced width.
						charW = charTransform.GetComponent<MeshRenderer>().bounds.size.x;
						x += charGap + charW * 0.5f;
					}
					
					charTransform.position = new Vector3(x, 0, charZ);
					
					if(target != MaterialTarget.NONE)
					{
						charTransform.GetComponent<MeshRenderer>().material = materials[matIndex];
					}
					list.Add(charTransform);
					
					addGap = false;
				}
				
				// The second half-width moves x to the glyph's right edge. For "AB" with widths of
				// 1, A is centred at 0.5, x becomes 1.0, B is centred at 1.625 and x ends at
				// 2.125.
				x += charW * 0.5f;
				
				if(target == MaterialTarget.CHAR)
				{
					matIndex++;
					if(matIndex >= materials.Count)
					{
						matIndex = 0;
					}
				}
			}
		}
			
		if(align == EAlign.CENTER)
		{
			// The parent is positioned before the glyphs are attached, and assigning
			// Transform.parent keeps world positions, so the pivot sits at the midpoint (x/2) or
			// the right end. Any other alignment leaves the pivot at the origin, the left edge.
			parent.position = new Vector3(x / 2f, 0, 0);
		}
		else if(align == EAlign.RIGHT)
		{
			parent.position = new Vector3(x, 0, 0);
		}
	
		for(int i = 0; i < list.Count; i++)
		{
			list[i].parent = parent;
		}

		float sxMax = 1f;
		// Only the x scale is reduced to fit; for maxWidth 1.7 and a width of 2.125, sxMax = 0.8.
		if(maxWidth > 0 && maxWidth < x)
		{
			sxMax = maxWidth / x;
		}
						
		// The parent is new, so its localScale starts at one. The result is the given scale, with
		// x also multiplied by the fit factor.
		parent.localScale = new Vector3(parent.localScale.x * scale.x * sxMax, parent.localScale.y * scale.y, parent.localScale.z * scale.z);
		return parent;
	}
	
}
