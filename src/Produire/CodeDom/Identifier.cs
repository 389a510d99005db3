using Microsoft.CSharp;

namespace Produire.CodeDom
{
	//=============================================================
	//
	// C#の識別子
	//
	//=============================================================
	internal class Identifier
	{
		static readonly CSharpCodeProvider csharp = new CSharpCodeProvider();

		public static bool IsValid( string value )
		{
			return csharp.IsValidIdentifier( value );
		}

		/// <summary>
		/// A keyword gets a leading '@'; any other name, dotted type names included, comes back
		/// unchanged.
		/// </summary>
		public static string CreateEscaped( string value )
		{
			return csharp.CreateEscapedIdentifier( value );
		}

		public static string CreateValid( string value )
		{
			return csharp.CreateValidIdentifier( value );
		}
	}
}
