/*
 * Turns a 16-character code into a hex string, and checks and unpacks hex responses. encryptCode
 * reorders the code's four 4-character parts between random filler and separator symbols, wraps
 * the text in two check characters, XORs it with the key K and hex-encodes it. decryptResponse
 * runs these steps backwards, XORing with both K and the code. It then verifies the check
 * characters and splits the inner text at separator symbols. K, C and S are built once in the
 * static constructor and shared by every call.
 */
using UnityEngine;
using Random=UnityEngine.Random;

namespace scene
{
	public class EncryptManager
	{		
		private static readonly string HEX = "0123456789ABCDEF";
		private static readonly string K = string.Empty;
		private static readonly string C = string.Empty;
		private static readonly string S = string.Empty;
		private static readonly int minR = 5;
		private static readonly int maxR = 10;

		/// <summary>
		/// C supplies the filler characters and S the eight separator symbols.
		/// </summary>
		static EncryptManager()
		{
			K += "KEY_PART_1";
			C += "abcdefghijklmnopqrstuvwxyz";
			S += ",;";
			K += "KEY_PART_2";
			C += "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			S += ".:";
			K += "KEY_PART_3";
			S += "-_";
			C += "0123456789";
			S += "|!";
			K += "KEY_PART_4";
		}

		public static string encryptCode(string code)
		{
			string content = buildContent(code);
			char[] check = getCheck(content);
			content = check[0] + content + check[1];
			content = convert(content, K);
			return toHex(content);
		}
		
		public static string[] decryptResponse(string response, string code)
		{
			// This undoes the hex and K layers, and the extra XOR with code undoes a second layer
			// keyed by the same code. A result of two characters or fewer, or one with wrong check
			// characters, gives null.
			response = convert(convert(fromHex(response), K), code);
			if (response.Length > 2)
			{
				string temp = response.Substring(1, response.Length-2);
				char[] check = getCheck(temp);
				char[] chars = response.ToCharArray();
				if (chars[0] == check[0])
				{
					if (chars[response.Length-1] == check[1])
					{
						return parseContent(temp);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Collects up to three fields next to separator symbols, and counts gives the length of
		/// the n-th field: 2, then 1, then 2. A symbol whose index in S is above S.Length/2 takes
		/// the characters just before it, otherwise those just after. A fourth symbol, or a
		/// before-field that would start below index 0, gives null. With fewer than three symbols
		/// the remaining entries stay null.
		/// </summary>
		private static string[] parseContent(string content)
		{
			string[] parts = new string[3];
			int ni = 0;
			char[] chars = content.ToCharArray();
			char[] chars2 = S.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				char c = chars[i];
				for (int j = 0; j < chars2.Length; j++)
				{
					if (c == chars2[j])
					{
						if (ni >= 3)
						{
							return null;
						}
						int[] counts = new int[]{2, 1, 2};
						int count = counts[ni];
						if (j > chars2.Length / 2)
						{
							if (i < count)
							{
								return null;
							}
							parts[ni] = content.Substring(i - count, count);
						}
						else
						{
							if (i > content.Length - count)
							{
								return null;
							}
							parts[ni] = content.Substring(i + 1, count);
						}
						ni++;
					}
				}
			}
			return parts;
		}
		
		private static string toHex(string content)
		{
			string result = string.Empty;
			char[] chars1 = content.ToCharArray();
			for (int i = 0; i < chars1.Length; i++)
			{
				result += toHex(chars1[i]);
			}
			return result;
		}
		
		private static string toHex(char c)
		{
			// Splits the character code into high and low nibble: for 'A' (65), l = 4 and r = 1,
			// giving "41".
			int l = c / 16;
			int r = c % 16;
			return HEX.Substring(l, 1) + HEX.Substring(r, 1);
		}
		
		private static string fromHex(string hexContent)
		{
			// Odd-length text can't be read as byte pairs, so it decodes to an empty string, which
			// decryptResponse then rejects by length.
			if (hexContent.Length % 2 != 0)
			{
				return string.Empty;
			}
			string result = string.Empty;
			char[] chars1 = hexContent.ToCharArray();
			for (int i = 0; i < chars1.Length; i+=2)
			{
				result += fromHex(chars1[i], chars1[i+1]);
			}
			return result;
		}
		
		private static char fromHex(char hexChar1, char hexChar2)
		{
			int l = HEX.IndexOf(hexChar1);
			int r = HEX.IndexOf(hexChar2);
			return (char) (l * 16 + r);
		}

		/// <summary>
		/// XORs each character with the key repeated cyclically: with a 3-character key, index 5
		/// uses key[2]. Applying it twice with the same key restores the input.
		/// </summary>
		private static string convert(string content, string key)
		{
			string result = string.Empty;
			char[] chars1 = content.ToCharArray();
			char[] chars2 = key.ToCharArray();
			for (int i = 0; i < content.Length; i++)
			{
				char c = chars1[i];
				char k = chars2[i % chars2.Length];
				result += (char) (c ^ k);
			}
			return result;
		}

		/// <summary>
		/// The parts go out in the order 2, 4, 3, 1, each with one separator, between five filler
		/// runs.
		/// </summary>
		private static string buildContent(string code)
		{
			// A code shorter than 16 characters makes these Substring calls throw.
			string c1 = code.Substring(0, 4);
			string c2 = code.Substring(4, 4);
			string c3 = code.Substring(8, 4);
			string c4 = code.Substring(12, 4);
			string content = string.Empty;
			content += encryptnewRnd();
			content += encryptnewSepAndCode(c2);
			content += encryptnewRnd();
			content += encryptnewSepAndCode(c4);
			content += encryptnewRnd();
			content += encryptnewSepAndCode(c3);
			content += encryptnewRnd();
			content += encryptnewSepAndCode(c1);
			content += encryptnewRnd();
			return content;
		}
		
		/// <summary>
		/// check[0] is the XOR of the even-index characters and check[1] of the odd-index ones,
		/// both starting from '\0'. For "abc", check[0] = 'a' ^ 'c' and check[1] = 'b'.
		/// </summary>
		private static char[] getCheck(string content)
		{
			char[] check = new char[2];
			char[] chars1 = content.ToCharArray();
			for (int i = 0; i < chars1.Length; i++)
			{
				char c = chars1[i];
				if (i % 2 == 0)
				{
					check[0] = (char) (check[0] ^ c);
				}
				else
				{
					check[1] = (char) (check[1] ^ c);
				}
			}
			return check;
		}

		private static string encryptnewRnd()
		{
			string content = string.Empty;
			// Random.Range with int bounds excludes the upper one, so runs are 5 to 10 characters
			// long.
			int count = Random.Range(minR, maxR+1);
			for (int i = 0; i < count; i++)
			{
				int sel = Random.Range (0, C.Length);
				content += C.Substring (sel, 1);
			}
			return content;
		}
		
		private static string encryptnewSepAndCode(string codePart)
		{
			int sel = Random.Range (0, S.Length);
			string symbol = S.Substring(sel, 1);
			// With eight symbols, indexes 5 to 7 put the symbol after the part and 0 to 4 before
			// it, which is the same split parseContent reads.
			if (sel > S.Length/2)
			{
				return codePart + symbol;
			}
			else
			{
				return symbol + codePart;
			}
		}
	}
}
