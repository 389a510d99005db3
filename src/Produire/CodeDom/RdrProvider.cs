/*
 * Exposes a CodeDom provider that builds one generator and one compiler in its constructor, with
 * the compiler given that same generator. Both factory methods return these stored instances
 * instead of making new ones, and the file extension is reported as "cs" with no leading dot.
 */
using System;
using System.CodeDom.Compiler;
using System.Security.Permissions;

namespace Produire.CodeDom
{
	//=============================================================
	//
	// Rdrのプロバイダー
	//
	//=============================================================
	[PermissionSetAttribute( SecurityAction.LinkDemand, Name = "FullTrust" )]
	[PermissionSetAttribute( SecurityAction.InheritanceDemand, Name = "FullTrust" )]
	public class RdrProvider : CodeDomProvider
	{
		RdrCompiler compiler;
		RdrGenerator generator;

		public RdrProvider()
		{
			generator = new RdrGenerator();
			// The generator is created first because the compiler is given it, so the compiler and
			// CreateGenerator work with one shared generator.
			compiler = new RdrCompiler( generator );
		}

		public override string FileExtension
		{
			get{ return "cs";  }
		}
		
		[Obsolete]
		public override System.CodeDom.Compiler.ICodeGenerator CreateGenerator()
		{
			return generator;
		}

		[Obsolete]
		public override System.CodeDom.Compiler.ICodeCompiler CreateCompiler()
		{
			return compiler;
		}

	}
}
