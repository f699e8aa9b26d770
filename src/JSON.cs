/*
 * Decodes JSON text into Hashtable, ArrayList, string, double, bool and null by recursive descent
 * over one shared index passed by ref. JsonDecode starts that index at zero and hands it to
 * ParseValue. ParseValue reads the next non-blank character through NextChar and then recurses
 * into an object or array, reads a quoted string with ParseString, matches a literal, or reads a
 * number. NextChar and Expect throw FormatException when the text ends early or a required
 * character is missing. Text after the first complete value is never examined.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace SELNERIO
{
	/// <summary>
	/// JSON 解码：对象为 Hashtable，数组为 ArrayList，字符串为 string，数字为 double，
	/// true/false 为 bool，null 为 null。不是 JSON 的文本抛出 FormatException。
	/// </summary>
	public class JSON
	{
		public static object JsonDecode(string json)
		{
			int index = 0;
			return ParseValue(json, ref index);
		}
		
		// 跳过空白，返回下一个字符
		static char NextChar(string json, ref int index)
		{
			while(index < json.Length && char.IsWhiteSpace(json[index]))
			{
				index++;
			}
			if(index >= json.Length)
			{
				throw new FormatException("JSON 意外结束");
			}
			return json[index];
		}
		
		static void Expect(string json, ref int index, char c)
		{
			if(NextChar(json, ref index) != c)
			{
				throw new FormatException("JSON 位置 "+index+" 应为 '"+c+"'");
			}
			index++;
		}
		
		static object ParseValue(string json, ref int index)
		{
			char c = NextChar(json, ref index);
			if(c == '{')
			{
				Hashtable table = new Hashtable();
				index++;
				if(NextChar(json, ref index) == '}')
				{
					index++;
					return table;
				}
				while(true)
				{
					NextChar(json, ref index);
					string key = ParseString(json, ref index);
					Expect(json, ref index, ':');
					// A duplicate key keeps the later value, because the indexer overwrites the
					// earlier one.
					table[key] = ParseValue(json, ref index);
					// Anything but a comma must be the closing brace; in {"a":1 "b":2} Expect
					// fails at the quote before b.
					if(NextChar(json, ref index) != ',')
					{
						Expect(json, ref index, '}');
						return table;
					}
					index++;
				}
			}
			if(c == '[')
			{
				ArrayList list = new ArrayList();
				index++;
				if(NextChar(json, ref index) == ']')
				{
					index++;
					return list;
				}
				while(true)
				{
					list.Add(ParseValue(json, ref index));
					if(NextChar(json, ref index) != ',')
					{
						Expect(json, ref index, ']');
						return list;
					}
					index++;
				}
			}
			if(c == '"')
			{
				return ParseString(json, ref index);
			}
			// A value that starts with none of these literals falls through to the number scan.
			// For "<html>" that scan consumes nothing, and double.Parse throws on the empty text.
			foreach(string word in new string[]{"true", "false", "null"})
			{
				if(string.CompareOrdinal(json, index, word, 0, word.Length) == 0)
				{
					index += word.Length;
					// The cast boxes the bool, so both branches of the conditional have the type
					// object.
					return word == "null" ? null : (object)(word == "true");
				}
			}
			int start = index;
			// Only characters that can occur in a number are collected, and checking is left to
			// double.Parse with the invariant culture. For example "-1.5e2" parses to -150, while
			// "1.2.3" is taken whole and then rejected.
			while(index < json.Length && "+-0123456789.eE".IndexOf(json[index]) != -1)
			{
				index++;
			}
			return double.Parse(json.Substring(start, index - start), NumberStyles.Float, CultureInfo.InvariantCulture);
		}
		
		static string ParseString(string json, ref int index)
		{
			Expect(json, ref index, '"');
			StringBuilder sb = new StringBuilder();
			while(true)
			{
				if(index >= json.Length)
				{
					throw new FormatException("JSON 字符串没有结束");
				}
				char c = json[index++];
				if(c == '"')
				{
					return sb.ToString();
				}
				if(c != '\\')
				{
					sb.Append(c);
					continue;
				}
				c = json[index++];
				switch(c)
				{
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u':
						sb.Append((char)int.Parse(json.Substring(index, 4), NumberStyles.AllowHexSpecifier));
						index += 4;
						break;
					// Any other escaped character stands for itself, which covers \", \\ and \/.
					default: sb.Append(c); break;
				}
			}
		}
	}
}
