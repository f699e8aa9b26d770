/*
 * Stand-in for Microsoft.JScript.dll (the .NET Framework's JScript runtime), which Mono does
 * not ship: only GlobalObject.unescape, the member that the program calls.
 */
using System.Globalization;
using System.Text;

namespace Microsoft.JScript
{
	public class GlobalObject
	{
		// JavaScript's unescape: %uXXXX and %XX become the character of that code, everything
		// else is kept as it is.
		public static string unescape(string str)
		{
			StringBuilder sb = new StringBuilder();
			for(int i=0; i<str.Length; i++)
			{
				int code;
				if(str[i]=='%' && i+6<=str.Length && str[i+1]=='u' && int.TryParse(str.Substring(i+2, 4), NumberStyles.AllowHexSpecifier, null, out code))
				{
					sb.Append((char)code);
					i += 5;
				}
				else if(str[i]=='%' && i+3<=str.Length && int.TryParse(str.Substring(i+1, 2), NumberStyles.AllowHexSpecifier, null, out code))
				{
					sb.Append((char)code);
					i += 2;
				}
				else
				{
					sb.Append(str[i]);
				}
			}
			return sb.ToString();
		}
	}
}
