/*
 * Loads localized texts once from a Resources text file chosen by the system language, and serves
 * them by key. Each line adds to the Texts entry for its key, and getTexts triggers loading lazily
 * on first use.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using model;

namespace scene
{
	public class TextsManager
	{
		
		private static readonly string DEFAULT_LANG = "English";
		private static Dictionary<string, Texts> TEXTS = new Dictionary<string, Texts>();
		private static string LANG = DEFAULT_LANG;
		
		public static void LoadTexts()
		{
			if(TEXTS.Count > 0)
			{
				// Already loaded
				return;
			}

			// DEBUG builds always use English, and a language with no file falls back to English.
			LANG = Application.systemLanguage.ToString();
			if(Constants.DEBUG)
			{
				LANG = DEFAULT_LANG; // Always load English in non-Release
			}

			string langPath = "Languages/Lang" + LANG;
			TextAsset txtAsset = (TextAsset) Resources.Load(langPath, typeof(TextAsset));
			if(txtAsset == null)
			{
				LANG = DEFAULT_LANG;
				langPath = "Languages/Lang" + LANG;
				txtAsset = (TextAsset) Resources.Load(langPath, typeof(TextAsset));
			}
			
			// With no file at all TEXTS stays empty, so every getTexts call tries loading again.
			if(txtAsset == null)
			{
				return;
			}
			
			StringReader reader = new StringReader(txtAsset.text);
			string line = string.Empty;
			while((line = reader.ReadLine()) != null)
			{
				if(line.Length == 0)
				{
					continue;
				}
				
				// Every non-empty line must read key.part=value; "intro.title=Hi" gives key
				// "intro", part "title" and value "Hi". The limit of two keeps any later '=' in
				// the value and any later '.' in the part.
				string[] parts = line.Split("=".ToCharArray(), 2);
				string[] leftParts = parts[0].Split(".".ToCharArray(), 2);
				
				string textKey = leftParts[0];
		    	string keyPart = leftParts[1];
		    	string value = parts[1];
		    	
		    	if(!TEXTS.ContainsKey(textKey))
		    	{
		    		TEXTS[textKey] = new Texts();
		    	}
		    	
		    	Texts texts = TEXTS[textKey];
		    	if("title".Equals(keyPart))
		    	{
					texts.addTitle(value);
		    	}
		    	else if("desc1".Equals(keyPart))
		    	{
					texts.addDescription(value);
		    	}
				else if("desc2".Equals(keyPart))
		    	{
		    		texts.addDescription(value);
		    	}
				else if("config".Equals(keyPart))
		    	{
		    		texts.setConfig(value);
		    	}
			}
		    reader.Dispose();
		}
		
		public static Texts getTexts(string textKey)
		{
			if(TEXTS.Count == 0)
			{
				// Lazy loading
				LoadTexts();
			}
			
			if(TEXTS.ContainsKey(textKey))
			{
				return TEXTS[textKey];
			}
			return null;
		}
		
		public static string getLangCode()
		{
			// Reflects the LANG of the last load; before any load it is English, which gives "en".
			if("Portuguese".Equals(LANG))
			{
				return "pt";
			}
			if("Spanish".Equals(LANG))
			{
				return "es";
			}
			return "en";
		}
	}
}
