/*
 * Compiles CodeDom units by first writing each one as text through the Rdr generator and then
 * handing all the texts, in one batch, to the framework's C# compiler. Sources and files skip the
 * generator, so they must already be C#. The single-item methods wrap their argument in a
 * one-element array and go through the batch methods, so every path ends in the C# provider.
 */
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.CSharp;

namespace Produire.CodeDom
{
	//=============================================================
	//
	// Rdrのコンパイラ
	//
	//=============================================================
	internal class RdrCompiler : ICodeCompiler
	{
		RdrGenerator generator;
		/// <summary>
		/// One provider is created per compiler and used for every call.
		/// </summary>
		CSharpCodeProvider csharp = new CSharpCodeProvider();

		/// <summary>
		/// CodeDom units are written as C# by the generator; C# sources and files, and what the
		/// generator wrote, are compiled by the framework's C# compiler.
		/// </summary>
		public RdrCompiler( RdrGenerator generator )
		{
			this.generator = generator;
		}

		public CompilerResults CompileAssemblyFromDom( CompilerParameters options, CodeCompileUnit compilationUnit )
		{
			return CompileAssemblyFromDomBatch( options, new[] { compilationUnit } );
		}

		public CompilerResults CompileAssemblyFromDomBatch( CompilerParameters options, CodeCompileUnit[] compilationUnits )
		{
			// An empty unit array gives an empty source array, which is still passed on to the
			// compiler.
			var sources = new string[compilationUnits.Length];
			for( int i = 0; i < sources.Length; i++ )
			{
				// A fresh writer for each unit keeps each unit's text apart, and default options
				// are used whatever the compiler parameters say.
				var writer = new StringWriter();
				( (ICodeGenerator)generator ).GenerateCodeFromCompileUnit( compilationUnits[i], writer, new CodeGeneratorOptions() );
				sources[i] = writer.ToString();
			}
			// All units go in one call, so they build one assembly and any errors come back in its
			// CompilerResults.
			return CompileAssemblyFromSourceBatch( options, sources );
		}

		public CompilerResults CompileAssemblyFromFile( CompilerParameters options, string fileName )
		{
			return CompileAssemblyFromFileBatch( options, new[] { fileName } );
		}

		public CompilerResults CompileAssemblyFromFileBatch( CompilerParameters options, string[] fileNames )
		{
			// File contents are never read or rewritten here.
			return csharp.CompileAssemblyFromFile( options, fileNames );
		}

		public CompilerResults CompileAssemblyFromSource( CompilerParameters options, string source )
		{
			return CompileAssemblyFromSourceBatch( options, new[] { source } );
		}

		public CompilerResults CompileAssemblyFromSourceBatch( CompilerParameters options, string[] sources )
		{
			return csharp.CompileAssemblyFromSource( options, sources );
		}
	}
}
