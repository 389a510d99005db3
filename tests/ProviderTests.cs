/*
 * Drives RdrProvider directly: generation of page-like classes and single elements, compiling
 * CodeDom and raw source, identifier checks, and the StringUtils helpers for quoting, comment text
 * and joining.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using Produire.CodeDom;
using Xunit;

namespace RdrTests
{
	public class ProviderTests
	{
		RdrProvider provider = new RdrProvider();

		[Fact]
		public void GeneratesScriptCallsForAPageLikeClass()
		{
			var page = new CodeTypeDeclaration( "index_aspx" );
			// The snippet member's script text ends up in a static string field, code1, with its
			// line breaks written as \n escapes.
			page.Members.Add( new CodeSnippetTypeMember( "人とは\n名前とは\n終わり" ) );
			var build = new CodeMemberMethod { Name = "__BuildControlTree" };
			build.Statements.Add( new CodeSnippetStatement( "応答として「\"a\"」を送る" ) );
			// The snippet argument " 名前 " is trimmed and becomes ri.Eval("名前").
			build.Statements.Add( new CodeMethodInvokeExpression( null, "Write", new CodeSnippetExpression( " 名前 " ) ) );
			page.Members.Add( build );
			var space = new CodeNamespace( "ASP" );
			space.Types.Add( page );
			var unit = new CodeCompileUnit();
			unit.Namespaces.Add( space );

			var code = Generate( w => provider.GenerateCodeFromCompileUnit( unit, w, null ) );
			Assert.Contains( "static string code1=\"人とは\\n名前とは\\n終わり\";", code );
			// The method must start the script with code1 and the page before any ri.Run or
			// ri.Eval inside it.
			Assert.Matches( "__BuildControlTree\\(\\)\\s*\\{\\s*ri = Produire.CodeDom.RdrAspx.Start\\(code1, this\\);", code );
			Assert.Contains( "ri.Run(\"応答として「\\\"a\\\"」を送る\");", code );
			Assert.Contains( "Write(ri.Eval(\"名前\"))", code );

			Assert.Contains( "partial class index_aspx", Generate( w => provider.GenerateCodeFromType( page, w, null ) ) );
			Assert.Contains( "namespace ASP", Generate( w => provider.GenerateCodeFromNamespace( space, w, null ) ) );
			// A statement snippet alone becomes one ri.Run call ending in CRLF.
			Assert.Equal( "ri.Run(\"要求\");\r\n", Generate( w => provider.GenerateCodeFromStatement( new CodeSnippetStatement( "要求" ), w, null ) ) );
			Assert.Equal( "\"x\"", Generate( w => provider.GenerateCodeFromExpression( new CodePrimitiveExpression( "x" ), w, null ) ) );
			var comment = Generate( w => provider.GenerateCodeFromStatement( new CodeCommentStatement( "one\ntwo" ), w, null ) );
			// Only the first line gets "// "; later lines start with "//" and no space, as
			// ConvertToCommentEscapeCodes does.
			Assert.Equal( new[] { "// one", "//two" }, comment.TrimEnd().Split( '\n' ) );
		}

		[Fact]
		public void CompilesAUnitAndReportsErrorsInResults()
		{
			var type = new CodeTypeDeclaration( "Calc" );
			var twice = new CodeMemberMethod { Name = "Twice", Attributes = MemberAttributes.Public | MemberAttributes.Final, ReturnType = new CodeTypeReference( typeof( int ) ) };
			twice.Parameters.Add( new CodeParameterDeclarationExpression( typeof( int ), "x" ) );
			twice.Statements.Add( new CodeMethodReturnStatement( new CodeBinaryOperatorExpression(
				new CodeArgumentReferenceExpression( "x" ), CodeBinaryOperatorType.Multiply, new CodePrimitiveExpression( 2 ) ) ) );
			type.Members.Add( twice );
			// A plain, snippet-free unit with a nested delegate should become ordinary C# that
			// compiles, and Twice(21) must give 42.
			type.Members.Add( new CodeTypeDelegate( "Step" ) );
			var space = new CodeNamespace( "Sample" );
			space.Types.Add( type );
			var unit = new CodeCompileUnit();
			unit.Namespaces.Add( space );
			var options = new CompilerParameters { GenerateInMemory = true };
			options.ReferencedAssemblies.Add( typeof( Produire.PInteractive ).Assembly.Location );

			var results = provider.CompileAssemblyFromDom( options, unit );
			Assert.False( results.Errors.HasErrors );
			var calc = Activator.CreateInstance( results.CompiledAssembly.GetType( "Sample.Calc" ) );
			Assert.Equal( 42, calc.GetType().GetMethod( "Twice" ).Invoke( calc, new object[] { 21 } ) );

			// Bad source does not throw; the errors come back in the results.
			var broken = provider.CompileAssemblyFromSource( new CompilerParameters(), "class Broken {" );
			Assert.True( broken.Errors.HasErrors );
		}

		[Fact]
		public void ChecksEscapesAndMakesIdentifiers()
		{
			Assert.True( provider.IsValidIdentifier( "名前" ) );
			Assert.False( provider.IsValidIdentifier( "1st" ) );
#pragma warning disable 618 // ValidateIdentifier is reached only through the obsolete CreateGenerator.
			Assert.Throws<ArgumentException>( () => provider.CreateGenerator().ValidateIdentifier( "a b" ) );
#pragma warning restore 618
			Assert.Equal( "@class", provider.CreateEscapedIdentifier( "class" ) );
			Assert.Equal( "name", provider.CreateEscapedIdentifier( "name" ) );
			// For a keyword, CreateValidIdentifier must give something IsValidIdentifier accepts.
			Assert.True( provider.IsValidIdentifier( provider.CreateValidIdentifier( "class" ) ) );
		}

		[Fact]
		public void QuotesCommentsAndJoinsText()
		{
			Assert.Equal( "\"a\\\"b\\\\c\\r\\n\\t\"", StringUtils.QuoteStringCStyle( "a\"b\\c\r\n\t" ) );
			// With 3, the eight characters split into "abcd", "efg" and "h", joined by " +" and
			// CRLF.
			var wrapped = StringUtils.QuoteStringCStyle( "abcdefgh", 3 );
			Assert.Equal( "\"abcd\" +\r\n\"efg\" +\r\n\"h\"", wrapped );

			Assert.Equal( "a\r\n//b\n//c", StringUtils.ConvertToCommentEscapeCodes( "a\r\nb\nc" ) );

			Assert.Equal( "\"a\", \"b\", \"c\"", StringUtils.JoinStringArray( new[] { "a", "b", "c" }, ", " ) );
			Assert.Equal( "\"a\"", StringUtils.JoinStringArray( new[] { "a" }, ", " ) );
			// A null array joins to an empty string, and a single item has no separator.
			Assert.Equal( "", StringUtils.JoinStringArray( null, ", " ) );
		}

		static string Generate( Action<TextWriter> generate )
		{
			var writer = new StringWriter();
			generate( writer );
			return writer.ToString();
		}
	}
}
