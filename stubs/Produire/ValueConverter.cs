// Stand-in for the script runtime's value conversion (the real runtime is not to be had).
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Produire.Converters
{
	public static class ValueConverter
	{
		/// <summary>
		/// Nothing is empty text, an array its items joined by commas, an encoding its name.
		/// </summary>
		public static string ToText( object value )
		{
			if( value == null )
				return "";
			var encoding = value as Encoding;
			if( encoding != null )
				return encoding.WebName;
			var array = value as Array;
			if( array != null )
				return string.Join( ",", array.Cast<object>().Select( ToText ) );
			return value.ToString();
		}

		/// <summary>
		/// A value that fits is passed as it is; otherwise it goes as text, or from text through
		/// an encoding's name or the type's converter. False when none of these works.
		/// </summary>
		public static bool TryConvert( object value, Type type, out object result )
		{
			result = value;
			if( value == null )
				return !type.IsValueType;
			if( type.IsInstanceOfType( value ) )
				return true;
			var text = ToText( value );
			result = text;
			if( type == typeof( string ) )
				return true;
			try
			{
				if( type == typeof( Encoding ) )
					result = Encoding.GetEncoding( text );
				else
					result = TypeDescriptor.GetConverter( type ).ConvertFromInvariantString( text );
				return true;
			}
			catch( Exception )
			{
				return false;
			}
		}
	}
}
