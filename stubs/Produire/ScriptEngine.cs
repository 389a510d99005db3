// Stand-in for the script runtime's engine (the real runtime is not to be had). It runs the small
// script of design.md: one statement a line, with text, numbers, はい/いいえ, variables,
// registered objects, 「XのY」 members, 「A&B」 joins, 「…は、式」 assignments, procedure calls
// found through their attributes, and script types (「Tとは」 … 「終わり」, 「Tを作る」).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using Produire.Converters;
using Produire.RuntimeModel;

namespace Produire
{
	public class ScriptEngine : PInteractive, IProduireHost
	{
		const string Result = "それ";
		const string Define = "とは";
		const string End = "終わり";
		const string Make = "を作る";

		// Variables and registered objects, by name; それ holds the last procedure's result.
		Dictionary<string, object> names = new Dictionary<string, object> { { Result, null } };
		Dictionary<string, List<string>> types = new Dictionary<string, List<string>>();

		/// <summary>Registers an object under its class name and hands it this host.</summary>
		public void Register( object plugin )
		{
			names[plugin.GetType().Name] = plugin;
			var setHost = plugin as ISetHost;
			if( setHost != null )
				setHost.SetHost( this );
		}

		public void Run( string code )
		{
			var lines = code.Split( '\n' ).Select( line => line.Trim() ).Where( line => line.Length > 0 ).ToList();
			for( int i = 0; i < lines.Count; i++ )
			{
				if( lines[i].EndsWith( Define, StringComparison.Ordinal ) )
				{
					var fields = new List<string>();
					types[Before( lines[i], Define )] = fields;
					while( ++i < lines.Count && lines[i] != End )
						fields.Add( Before( lines[i], Define ) );
				}
				else
				{
					Execute( lines[i] );
				}
			}
		}

		public object Eval( string expression )
		{
			object value;
			if( !TryEvaluate( expression.Trim(), out value ) )
				throw Unknown( expression );
			return value;
		}

		internal PObjectConstruct CreateObject( string typeName )
		{
			List<string> fields;
			if( !types.TryGetValue( typeName, out fields ) )
				throw Unknown( typeName );
			return new PObjectConstruct( typeName, fields );
		}

		void Execute( string statement )
		{
			if( statement.EndsWith( Make, StringComparison.Ordinal ) && types.ContainsKey( Before( statement, Make ) ) )
			{
				names[Result] = CreateObject( Before( statement, Make ) );
				return;
			}
			int assign = IndexOutside( statement, "は、", 0 );
			if( assign > 0 )
			{
				object value;
				if( !TryEvaluate( statement.Substring( assign + 2 ).Trim(), out value ) )
					throw Unknown( statement );
				Assign( statement.Substring( 0, assign ).Trim(), value );
			}
			else if( !TryCall( statement ) )
			{
				throw Unknown( statement );
			}
		}

		/// <summary>「XのYは、」 sets member Y of X; any other name is a variable.</summary>
		void Assign( string name, object value )
		{
			for( int i = name.LastIndexOf( 'の' ); i > 0; i = name.LastIndexOf( 'の', i - 1 ) )
			{
				object target;
				if( TryEvaluate( name.Substring( 0, i ), out target ) )
				{
					SetMember( target, name.Substring( i + 1 ), value );
					return;
				}
			}
			names[name] = value;
		}

		void SetMember( object target, string member, object value )
		{
			var script = target as PObjectConstruct;
			if( script != null && script.Fields.ContainsKey( member ) )
			{
				script.Fields[member] = value;
				return;
			}
			var property = target == null ? null : target.GetType().GetProperty( member );
			object converted;
			if( property == null || !property.CanWrite || !ValueConverter.TryConvert( value, property.PropertyType, out converted ) )
				throw Unknown( member );
			Invoke( () => { property.SetValue( target, converted ); return null; } );
		}

		/// <summary>An expression is one term, or terms joined as text by 「&」.</summary>
		bool TryEvaluate( string expression, out object value )
		{
			var parts = new List<string>();
			int start = 0;
			for( int i; ( i = IndexOutside( expression, "&", start ) ) >= 0; start = i + 1 )
				parts.Add( expression.Substring( start, i - start ) );
			parts.Add( expression.Substring( start ) );
			if( parts.Count == 1 )
				return TryTerm( expression.Trim(), out value );

			var text = new StringBuilder();
			value = null;
			foreach( var part in parts )
			{
				object item;
				if( !TryTerm( part.Trim(), out item ) )
					return false;
				text.Append( ValueConverter.ToText( item ) );
			}
			value = text.ToString();
			return true;
		}

		/// <summary>
		/// A literal or the longest known name, then 「の」 and the longest member name that
		/// follows, as often as they come. Nothing has no members: what follows it stays nothing.
		/// </summary>
		bool TryTerm( string term, out object value )
		{
			value = null;
			int length;
			if( term.Length == 0 )
				return false;
			if( term[0] == '「' )
			{
				length = term.IndexOf( '」' ) + 1;
				if( length == 0 )
					return false;
				value = term.Substring( 1, length - 2 );
			}
			else if( term[0] >= '0' && term[0] <= '9' )
			{
				length = 1;
				while( length < term.Length && term[length] >= '0' && term[length] <= '9' )
					length++;
				int number;
				if( !int.TryParse( term.Substring( 0, length ), out number ) )
					return false;
				value = number;
			}
			else if( term == "はい" || term == "いいえ" )
			{
				value = term == "はい";
				return true;
			}
			else
			{
				var name = Longest( names.Keys, term, 0 );
				if( name == null )
					return false;
				value = names[name];
				length = name.Length;
			}

			while( length < term.Length )
			{
				if( term[length] != 'の' )
					return false;
				if( value == null )
					return true;
				var member = Longest( Members( value ), term, length + 1 );
				if( member == null )
					return false;
				value = GetMember( value, member );
				length += 1 + member.Length;
			}
			return true;
		}

		static IEnumerable<string> Members( object value )
		{
			var script = value as PObjectConstruct;
			if( script != null )
				return script.Fields.Keys;
			return value.GetType().GetProperties().Where( p => p.CanRead && p.GetIndexParameters().Length == 0 ).Select( p => p.Name );
		}

		static object GetMember( object value, string member )
		{
			var script = value as PObjectConstruct;
			if( script != null )
				return script.Fields[member];
			return Invoke( () => value.GetType().GetProperty( member ).GetValue( value ) );
		}

		/// <summary>
		/// A sentence ends with a procedure's words before the verb and its verb (する optional);
		/// before them stand the object with its particle and each argument with its parameter's
		/// particle, in any order.
		/// </summary>
		bool TryCall( string sentence )
		{
			foreach( var target in names.Values.Where( v => v != null ).ToList() )
			{
				foreach( var method in target.GetType().GetMethods() )
				{
					var self = method.GetCustomAttribute<自分>();
					if( self == null )
						continue;
					var fullName = method.GetCustomAttribute<手順名>();
					var complement = method.GetCustomAttribute<補語>();
					var verbs = method.GetCustomAttribute<手順>();
					var words = complement != null ? complement.Text : fullName != null ? fullName.Complement : "";
					var verbList = verbs != null ? verbs.Verbs : new[] { fullName != null ? fullName.Verb : method.Name };

					var parameters = method.GetParameters();
					var particles = new[] { self.Particle }.Concat( parameters.Select( p =>
					{
						var particle = p.GetCustomAttribute<ParticleAttribute>();
						return particle == null ? null : particle.Particle;
					} ) ).ToArray();
					if( particles.Contains( null ) )
						continue;

					foreach( var verb in verbList )
					{
						foreach( var ending in new[] { words + verb + "する", words + verb } )
						{
							if( !sentence.EndsWith( ending, StringComparison.Ordinal ) )
								continue;
							var values = new object[particles.Length];
							var rest = sentence.Substring( 0, sentence.Length - ending.Length );
							if( !Match( rest, 0, particles, new bool[particles.Length], values, target, parameters ) )
								continue;
							var result = Invoke( () => method.Invoke( target, values.Skip( 1 ).ToArray() ) );
							if( method.ReturnType != typeof( void ) )
								names[Result] = result;
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Splits text from start into one expression and particle for each slot not yet used:
		/// slot 0 must be the target itself, the others must convert to their parameter's type.
		/// </summary>
		bool Match( string text, int start, string[] particles, bool[] used, object[] values, object target, ParameterInfo[] parameters )
		{
			if( used.All( u => u ) )
				return start == text.Length;
			for( int slot = 0; slot < particles.Length; slot++ )
			{
				if( used[slot] )
					continue;
				for( int i = IndexOutside( text, particles[slot], start + 1 ); i >= 0; i = IndexOutside( text, particles[slot], i + 1 ) )
				{
					object value;
					if( !TryEvaluate( text.Substring( start, i - start ), out value ) )
						continue;
					if( slot == 0 ? value != target : !ValueConverter.TryConvert( value, parameters[slot - 1].ParameterType, out value ) )
						continue;
					used[slot] = true;
					values[slot] = value;
					if( Match( text, i + particles[slot].Length, particles, used, values, target, parameters ) )
						return true;
					used[slot] = false;
				}
			}
			return false;
		}

		/// <summary>The first place at or after from where token stands outside 「…」.</summary>
		static int IndexOutside( string text, string token, int from )
		{
			int depth = 0;
			for( int i = 0; i < text.Length; i++ )
			{
				if( text[i] == '「' )
					depth++;
				else if( text[i] == '」' )
					depth--;
				else if( depth == 0 && i >= from && string.CompareOrdinal( text, i, token, 0, token.Length ) == 0 )
					return i;
			}
			return -1;
		}

		static string Longest( IEnumerable<string> candidates, string text, int at )
		{
			return candidates.Where( c => c.Length > 0 && string.CompareOrdinal( text, at, c, 0, c.Length ) == 0 )
				.OrderByDescending( c => c.Length ).FirstOrDefault();
		}

		static string Before( string text, string ending )
		{
			return text.EndsWith( ending, StringComparison.Ordinal ) ? text.Substring( 0, text.Length - ending.Length ) : text;
		}

		static object Invoke( Func<object> call )
		{
			try
			{
				return call();
			}
			catch( TargetInvocationException e )
			{
				ExceptionDispatchInfo.Capture( e.InnerException ).Throw();
				throw;
			}
		}

		static ProduireException Unknown( string sentence )
		{
			return new ProduireException( "「" + sentence + "」は実行できません。" );
		}
	}
}
