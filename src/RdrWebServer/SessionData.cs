/*
 * Stores values in an ASP.NET session and reads them back for script code. Value types, strings
 * and null go in unchanged. ISerializable objects become BinaryFormatter byte arrays, and
 * PObjectConstruct objects are first wrapped in RdrSerializeObject and then stored the same way.
 * GetValue reverses this, rebuilding wrapped objects through the ScriptEngine it is given, and any
 * other type makes SetValue throw.
 */
using System;
using System.Linq;
using System.Web.SessionState;
using Produire;
using Produire.RuntimeModel;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Runtime.Serialization;
using Produire.RuntimeModel.Standard;

namespace RdrWebServer
{
	[Serializable]
	public class SessionData
	{
		public string Guid;
		public HttpSessionState Data;
		public DateTime Expires;

		public SessionData( HttpSessionState state )
		{
			this.Data = state;
		}

		internal void SetValue( string 項目名, object 値 )
		{
			if( 値 is ValueType || 値 is string || 値 == null )
			{
				this.Data[項目名] = 値;
			}
			else if( 値 is ISerializable )
			{
				using( var stream = new MemoryStream() )
				{
					var binFormat = new BinaryFormatter();
					binFormat.Serialize( stream, 値 );
					var bytes = stream.ToArray();
					this.Data[項目名] = bytes;
				}
			}
			else if( 値 is PObjectConstruct )
			{
				PObjectConstruct poc = 値 as PObjectConstruct;
				using( var stream = new MemoryStream() )
				{
					var binFormat = new BinaryFormatter();
					binFormat.Serialize( stream, new RdrSerializeObject( poc ) );
					var bytes = stream.ToArray();
					this.Data[項目名] = bytes;
				}
			}
			else
			{
				throw new ProduireException( "この種類のオブジェクトは、セッション情報に登録できません。" );
			}
		}

		internal object GetValue( string 項目名, ScriptEngine engine )
		{
			var value = this.Data[項目名];
			// A stored byte array is not a value type or string, so it reaches the next branch. A
			// missing key gives null, which matches no branch and ends in the final else.
			if( value is ValueType || value is string )
			{
				return value;
			}
			else if( value is byte[] )
			{
				object ret;
				using( var stream = new MemoryStream( value as byte[] ) )
				{
					var binFormat = new BinaryFormatter();
					ret = binFormat.Deserialize( stream );
				}

				// Only wrapped script objects need the engine to be rebuilt. Other deserialized
				// objects are returned exactly as the formatter produced them.
				if( ret is RdrSerializeObject )
				{
					var rso = ret as RdrSerializeObject;
					ret = rso.Create( engine );
				}

				return ret;
			}
			else
			{
				return null;
			}
		}
	}
}
