// Stand-in for the script runtime's object model (the real runtime is not to be had): a script
// object, and the serializable form that keeps it across requests.
using System;
using System.Collections.Generic;

namespace Produire.RuntimeModel
{
	/// <summary>An object of a type that a script defined, holding that type's fields.</summary>
	public class PObjectConstruct
	{
		internal PObjectConstruct( string typeName, IEnumerable<string> fieldNames )
		{
			TypeName = typeName;
			Fields = new Dictionary<string, object>();
			foreach( var name in fieldNames )
				Fields[name] = null;
		}

		internal string TypeName { get; private set; }
		internal Dictionary<string, object> Fields { get; private set; }
	}
}

namespace Produire.RuntimeModel.Standard
{
	/// <summary>
	/// Keeps a script object's type name and field values, so that the object can be made anew
	/// from the type of the same name in another engine.
	/// </summary>
	[Serializable]
	public class RdrSerializeObject
	{
		string typeName;
		Dictionary<string, object> fields;

		public RdrSerializeObject( PObjectConstruct value )
		{
			typeName = value.TypeName;
			fields = new Dictionary<string, object>( value.Fields );
		}

		public PObjectConstruct Create( ScriptEngine engine )
		{
			var value = engine.CreateObject( typeName );
			foreach( var field in fields )
			{
				if( value.Fields.ContainsKey( field.Key ) )
					value.Fields[field.Key] = field.Value;
			}
			return value;
		}
	}
}
