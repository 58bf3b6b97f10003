/*
 * Builds this object's 3D text as a child through Scene3DText.Create3DText, from the first line of
 * textKey's texts if there is one, else from text, after replacing each added key with its value.
 * Start can be run again to rebuild it; the previous child is destroyed first.
 */
using System.Collections.Generic;
using UnityEngine;
using model;

namespace scene
{
	/// <summary>
	/// A line of 3D text built as a child of this object: the first line of the texts of textKey, else text, with the #KEY# values replaced.
	/// </summary>
	public class Object3DText : MonoBehaviour
	{
		public string text;
		public string textKey;
		public float maxWidth;
		public List<Material> materials = new List<Material>();

		private Dictionary<string, string> keyValues = new Dictionary<string, string>();
		private Transform textObject;

		public void addKeyValue(string key, string value)
		{
			keyValues[key] = value;
		}

		public void Start()
		{
			// A rerun would otherwise leave the old child text in place.
			if (textObject != null)
			{
				Destroy(textObject.gameObject);
				textObject = null;
			}

			string value = text;
			if (textKey != null && textKey.Length > 0)
			{
				Texts texts = TextsManager.getTexts(textKey);
				if (texts != null && texts.getLines().Count > 0)
				{
					// Skips the line's first character.
					value = texts.getLines()[0].Substring(1);
				}
			}
			if (value == null || value.Length == 0)
			{
				return;
			}
			foreach (KeyValuePair<string, string> keyValue in keyValues)
			{
				value = value.Replace(keyValue.Key, keyValue.Value);
			}

			bool hasMaterial = materials != null && materials.Count > 0;
			textObject = Scene3DText.Create3DText(value, Vector3.one, materials, hasMaterial ? Scene3DText.MaterialTarget.ALL : Scene3DText.MaterialTarget.NONE, EAlign.CENTER, gameObject.layer, maxWidth);
			// Assigning the parent keeps the world scale, so the built local scale is restored
			// afterwards.
			Vector3 scale = textObject.localScale;
			textObject.parent = transform;
			textObject.localPosition = Vector3.zero;
			textObject.localRotation = Quaternion.identity;
			textObject.localScale = scale;
		}
	}
}
