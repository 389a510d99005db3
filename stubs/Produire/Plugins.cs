// Stand-in for the script runtime's plugin surface (the real runtime is not to be had): the
// interfaces that plugin classes implement, and the attributes that say how a sentence names
// each procedure and each of its parameters.
using System;

namespace Produire
{
	public interface PInteractive
	{
		void Run( string code );
		object Eval( string expression );
	}

	public interface IProduireHost
	{
	}

	public interface ISetHost
	{
		void SetHost( IProduireHost host );
	}

	public interface IProduireStaticClass
	{
	}

	public interface IProduireClass
	{
	}

	public class ProduireException : Exception
	{
		public ProduireException( string message ) : base( message )
		{
		}
	}

	/// <summary>The particle that follows the object a procedure is called on.</summary>
	[AttributeUsage( AttributeTargets.Method )]
	public class 自分 : Attribute
	{
		public 自分( string particle )
		{
			Particle = particle;
		}

		public string Particle { get; private set; }
	}

	/// <summary>The words that stand before the verb.</summary>
	[AttributeUsage( AttributeTargets.Method )]
	public class 補語 : Attribute
	{
		public 補語( string text )
		{
			Text = text;
		}

		public string Text { get; private set; }
	}

	/// <summary>The verbs that name a procedure.</summary>
	[AttributeUsage( AttributeTargets.Method )]
	public class 手順 : Attribute
	{
		public 手順( params string[] verbs )
		{
			Verbs = verbs;
		}

		public string[] Verbs { get; private set; }
	}

	/// <summary>The words before the verb and the verb, together.</summary>
	[AttributeUsage( AttributeTargets.Method )]
	public class 手順名 : Attribute
	{
		public 手順名( string complement, string verb )
		{
			Complement = complement;
			Verb = verb;
		}

		public string Complement { get; private set; }
		public string Verb { get; private set; }
	}

	/// <summary>The particle that follows a parameter's value.</summary>
	[AttributeUsage( AttributeTargets.Parameter )]
	public abstract class ParticleAttribute : Attribute
	{
		protected ParticleAttribute( string particle )
		{
			Particle = particle;
		}

		public string Particle { get; private set; }
	}

	public class というAttribute : ParticleAttribute
	{
		public というAttribute() : base( "という" )
		{
		}
	}

	public class をAttribute : ParticleAttribute
	{
		public をAttribute() : base( "を" )
		{
		}
	}

	public class へAttribute : ParticleAttribute
	{
		public へAttribute() : base( "へ" )
		{
		}
	}
}
