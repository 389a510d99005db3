using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Text;

namespace Produire.CodeDom
{
	public class StringUtils
	{
		///<summary>
		///		Encodes a string for insertion into a C# string constant.
		///</summary>
		public static string QuoteStringCStyle(string value)
		{
			// Int32.MaxValue turns wrapping off, because no index below a string's length is a
			// nonzero multiple of it.
			return QuoteStringCStyle(value,Int32.MaxValue);
		}

		///<summary>
		///		Encodes a string for insertion into a C# string constant.
		///		If the length of the escaped string is greater than wrapAt,
		///		the string is split into evenly sized blocks and concatenated.
		///</summary>
		public static string QuoteStringCStyle(string value, int wrapAt)
		{
			// A null value throws at value.Length.
			System.Text.StringBuilder b = new System.Text.StringBuilder(value.Length + 5);
			
			b.Append("\"");
            
			for (int i = 0; i < value.Length; i++) 
			{
				switch (value[i]) 
				{
					case '\r':
						b.Append("\\r");
						break;
					case '\t':
						b.Append("\\t");
						break;
					case '\"':
						b.Append("\\\"");
						break;
					case '\'':
						b.Append("\\\'");
						break;
					case '\\':
						b.Append("\\\\");
						break;
					case '\0':
						b.Append("\\0");
						break;
					case '\n':
						b.Append("\\n");
						break;
					// U+2028 and U+2029 end a line in C# source, so they are escaped like \n.
					case '\u2028':
						b.Append("\\u2028");
						break;
					case '\u2029':
						b.Append("\\u2029");
						break;
					default:
						b.Append(value[i]);
						break;
				}
				// Wrapping counts input characters, not escaped output. A wrapAt of 0 divides by
				// zero. With wrapAt 3, "abcdef" becomes "abcd" + "ef", so the first block holds
				// one extra character.
				if ((i > 0) && ((i % wrapAt) == 0))
				{
					b.Append("\" +" + "\r\n" + "\"");
				}
			}
			b.Append("\"");
			
			return b.ToString();
		}

		/// <summary>
		///		Escape any contained line breaks so that the value stays inside a line comment.
		///</summary>
		public static string ConvertToCommentEscapeCodes(string value) 
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder(value.Length);
			for(int i = 0; i < value.Length; i++) 
			{
				switch (value[i]) 
				{
					case '\r':
						// CRLF is kept together as one break, so it is not prefixed twice.
						if ((i < value.Length - 1) && (value[i + 1] == '\n')) 
						{
							b.Append("\r\n//");
							i++;
						}
						else
						{
							b.Append("\r//");
						}
						break;
					case '\n':
						b.Append("\n//");
						break;
					case '\u2028':
						b.Append("\u2028//");
						break;
					case '\u2029':
						b.Append("\u2029//");
						break;
					case '\u0085':
						b.Append("\u0085//");
						break;
					            
					case '\0':
						break;
					default:
						b.Append(value[i]);
						break;
				}
			}

			return b.ToString();
		}

		/// <summary>
		/// Joins an array into a quoted, seperator delimited string
		/// </summary>
		public static string JoinStringArray(string[] sa, string separator) 
		{
			if (sa == null || sa.Length == 0) return String.Empty;

			if (sa.Length == 1) return "\"" + sa[0] + "\"";

			StringBuilder sb = new StringBuilder();
			for (int i=0; i<sa.Length-1; i++) 
			{
				sb.Append("\"");
				sb.Append(sa[i]);
				sb.Append("\"");
				sb.Append(separator);
			}
			sb.Append("\"");
			sb.Append(sa[sa.Length-1]);
			sb.Append("\"");
			return sb.ToString();
		}


	}

	public enum TypeKind
	{
		Class, Interface, Struct, Enum, Delegate, Unknown
	}
}
