using System.Collections;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Text;
using System.Web.UI;
using System;	

namespace Produire.CodeDom
    {
	internal class RdrGenerator:ICodeGenerator {
		#region consts
		const string InvalidElementType = "Invalid element type: '{0}'";
		const string InvalidPrimitiveType = "Invalid primitive type: '{0}'";
		const string InvalidIdentifier = "Invalid identifier: '{0}'";
		const string DefaultIndentString = "    ";
		const string DefaultStartBlock = "{\r\n";
		const int ParameterMultilineThreshold = 15;
		#endregion
		#region fields
		bool inNestedBinary = false;
		bool inForLoop = false;
		IndentedTextWriter iOutput = null;
		CurrentTypeInfo iCurrentType;
		#endregion
		/*
		 * Root generation methods
		 *
		 */
		void ICodeGenerator.GenerateCodeFromCompileUnit(CodeCompileUnit e, TextWriter w, CodeGeneratorOptions o) {
			iOutput = new IndentedTextWriter(w, DefaultIndentString);
			try {
				if (e is CodeSnippetCompileUnit) {
					GenerateSnippetCompileUnit((CodeSnippetCompileUnit)e);
				}
				else {
					GenerateCompileUnit(e);
				}
			}
			finally {
				iOutput = null;
			}
		}

		void ICodeGenerator.GenerateCodeFromType(CodeTypeDeclaration e, TextWriter w,
			CodeGeneratorOptions o) {		
			iOutput = new IndentedTextWriter(w, DefaultIndentString);
			try {
				GenerateType(e);
			}
			finally {
				iOutput = null;
			}
		}

		void ICodeGenerator.GenerateCodeFromExpression(CodeExpression e, TextWriter w,
			CodeGeneratorOptions o) {		
			iOutput = new IndentedTextWriter(w, DefaultIndentString);
			try {
				GenerateExpression(e);
			}
			finally {
				iOutput = null;
			}
		}

		void ICodeGenerator.GenerateCodeFromNamespace(CodeNamespace e, TextWriter w,
			CodeGeneratorOptions o) {		
			iOutput = new IndentedTextWriter(w, DefaultIndentString);
			try {
				GenerateNamespace(e);
			}
			finally {
				iOutput = null;
			}		
		}

		void ICodeGenerator.GenerateCodeFromStatement(CodeStatement e, TextWriter w,
			CodeGeneratorOptions o) {
		
			iOutput = new IndentedTextWriter(w, DefaultIndentString);
			try {
				GenerateStatement(e);
			}
			finally {
				iOutput = null;
			}		
		}		

		bool ICodeGenerator.IsValidIdentifier(string value) {
			return Identifier.IsValid(value);
		}

		void ICodeGenerator.ValidateIdentifier(string value) {
			if (!Identifier.IsValid(value)) {
				throw new ArgumentException(string.Format(InvalidIdentifier, value));
			}
		}

		string ICodeGenerator.CreateEscapedIdentifier(string value) {
			return Identifier.CreateEscaped(value);
		}

		string ICodeGenerator.CreateValidIdentifier(string value) {
			return Identifier.CreateValid(value);
		}

		string ICodeGenerator.GetTypeOutput(CodeTypeReference type) {
			return GetTypeOutput(type);
		}
		
		bool ICodeGenerator.Supports(GeneratorSupport support) {
			return (support & (
				GeneratorSupport.ArraysOfArrays
				| GeneratorSupport.EntryPointMethod
				| GeneratorSupport.GotoStatements
				| GeneratorSupport.MultidimensionalArrays
				| GeneratorSupport.StaticConstructors
				| GeneratorSupport.TryCatchStatements
				| GeneratorSupport.ReturnTypeAttributes
				| GeneratorSupport.DeclareValueTypes
				| GeneratorSupport.DeclareEnums
				| GeneratorSupport.DeclareDelegates
				| GeneratorSupport.DeclareInterfaces
				| GeneratorSupport.DeclareEvents
				| GeneratorSupport.AssemblyAttributes
				| GeneratorSupport.ParameterAttributes
				| GeneratorSupport.ReferenceParameters
				| GeneratorSupport.ChainedConstructorArguments
				| GeneratorSupport.NestedTypes
				| GeneratorSupport.MultipleInterfaceMembers
				| GeneratorSupport.PublicStaticMembers
				| GeneratorSupport.ComplexExpressions
				| GeneratorSupport.Win32Resources)) == support;
		}
		
		/*
		 * Generation methods - Expressions
		 *
		 */
		
		void GenerateSnippetExpression(CodeSnippetExpression e) {
			string s=e.Value.Trim();
			iOutput.Write("ri.Eval(\"");
			iOutput.Write(GetEntity(s));
			iOutput.Write("\")");
		}
		
		/*
		 * Generation methods - Statements
		 *
		 */
			
		void GenerateSnippetStatement(CodeSnippetStatement e) {
			string s=e.Value.Trim();
			if (s.IndexOf("__w.Write(")==-1) {
				s=GetEntity(s);
				iOutput.Write("ri.Run(\"");
				iOutput.Write(s);
				iOutput.Write("\");\r\n");
			}
			else {
				iOutput.Write(s);
			}
		}
		int codeCount;
		void GenerateSnippetMember(CodeSnippetTypeMember e) {
			codeCount++;
			iOutput.Write("static string code"+codeCount+"=\"");
			iOutput.Write(GetEntity(e.Text.Trim()));
			iOutput.WriteLine("\";");
		}
		static string GetEntity(string value) {
			StringBuilder sb=new StringBuilder(value);
			sb.Replace("\\", "\\\\");
			sb.Replace("\r", "\\r");
			sb.Replace("\n", "\\n");
			sb.Replace("\"", "\\\"");
			return sb.ToString();
		}
		void GenerateSnippetMembers(CodeTypeDeclaration e) {
			IEnumerator en=e.Members.GetEnumerator();
			while(en.MoveNext()) {
				if (en.Current is CodeSnippetTypeMember) {
					CodeSnippetTypeMember e2=(CodeSnippetTypeMember)en.Current;
					iOutput.WriteLine();
					GenerateCommentStatements(e2.Comments);
					if (e2.LinePragma != null) {
						GenerateLinePragmaStart(e2.LinePragma);
					}
					GenerateSnippetMember(e2);
					if (e2.LinePragma != null) {
						GenerateLinePragmaEnd(e2.LinePragma);
					}
				}
			}
		}
		void GenerateSnippetCompileUnit(CodeSnippetCompileUnit e) {
			
			if (e.LinePragma != null) {
				GenerateLinePragmaStart(e.LinePragma);
			}
			iOutput.Write(e.Value);
			if (e.LinePragma != null) {
				GenerateLinePragmaEnd(e.LinePragma);
			}
		}
		
		void GenerateCompileUnit(CodeCompileUnit e) {
			iOutput.WriteLine("//------------------------------------------------------------------------------");
			iOutput.WriteLine("// <autogenerated>");
			iOutput.WriteLine("//     This code was generated by a tool.");
			iOutput.WriteLine("//     Runtime Version: "+Environment.Version.ToString());
			iOutput.WriteLine("//");
			iOutput.WriteLine("//     Changes to this file may cause incorrect behavior and will be lost if ");
			iOutput.WriteLine("//     the code is regenerated.");
			iOutput.WriteLine("// </autogenerated>");
			iOutput.WriteLine("//------------------------------------------------------------------------------");
			iOutput.WriteLine();
			if (e.AssemblyCustomAttributes.Count > 0) {
				GenerateAttributes(e.AssemblyCustomAttributes, "assembly: ");
				iOutput.WriteLine();
			}
			
			GenerateNamespaces(e.Namespaces);
		}

		void GenerateNamespace(CodeNamespace e) {

			bool hasNamespace = (e.Name != null && e.Name.Length > 0);
			
			GenerateCommentStatements(e.Comments);
			
			if (hasNamespace) {
				iOutput.Write("namespace ");
				OutputIdentifier(e.Name);
				StartBracedBlock();
			}

			GenerateNamespaceImports(e);
			
			iOutput.WriteLine();					
			GenerateTypes(e.Types);

			if (hasNamespace) {
				EndBracedBlock();
			}
		}
		
		void GenerateNamespaceImport(CodeNamespaceImport e) {
			iOutput.Write("using ");
			OutputIdentifier(e.Namespace);
			iOutput.WriteLine(";");		
		}

		void GenerateNamespaceImports(CodeNamespace e) {
			IEnumerator enumerator = e.Imports.GetEnumerator();
			while(enumerator.MoveNext()) {
				CodeNamespaceImport imp = (CodeNamespaceImport)enumerator.Current;
				if (imp.LinePragma != null) {
					GenerateLinePragmaStart(imp.LinePragma);
				}
				GenerateNamespaceImport(imp);
				if (imp.LinePragma != null) {
					GenerateLinePragmaEnd(imp.LinePragma);		
				}
			}
		}
		
		void GenerateType(CodeTypeDeclaration e) {
			iCurrentType.Value = e;
			GenerateCommentStatements(e.Comments);
			GenerateTypeStart(e);
			codeCount=0;
			if (!iCurrentType.IsDelegate) {
				iOutput.WriteLine("protected Produire.PInteractive ri;");
			}
			GenerateFields(e);
			GenerateSnippetMembers(e);
			GenerateTypeConstructors(e);
			GenerateConstructors(e);
			GenerateProperties(e);
			GenerateEvents(e);
			GenerateMethods(e);
			// Generate inner types
			GenerateNestedTypes(e);			
			GenerateTypeEnd(e);
		}
		
		void GenerateTypeStart(CodeTypeDeclaration e) {
			if (e.CustomAttributes.Count > 0) {
				GenerateAttributes(e.CustomAttributes);
			}
			
			if (iCurrentType.IsDelegate) {
				TypeAttributes attributes =
					e.TypeAttributes & TypeAttributes.VisibilityMask;
				if (attributes == TypeAttributes.Public) {
					iOutput.Write("public ");
				}
				CodeTypeDelegate del = (CodeTypeDelegate)e;
				iOutput.Write("delegate ");
				OutputType(del.ReturnType);
				iOutput.Write(" ");
				OutputIdentifier(e.Name);
				iOutput.Write("(");
				GenerateParameters(del.Parameters);
				iOutput.WriteLine(");");
			}
			else {
				OutputTypeAttributes(e);
				OutputIdentifier(e.Name);
				bool first = true;
				foreach(CodeTypeReference typeRef in e.BaseTypes) {
					if (first) {
						iOutput.Write(" : ");
						first = false;
					}
					else {
						iOutput.Write(", ");
					}
					OutputType(typeRef);
				}
				StartBracedBlock();
			}
		}
		void GenerateTypeEnd(CodeTypeDeclaration e) {
			if (!iCurrentType.IsDelegate) {
				EndBracedBlock();
			}
		}
		void GenerateTypeConstructors(CodeTypeDeclaration e) {
			IEnumerator en=e.Members.GetEnumerator();
			while(en.MoveNext()) {
				if (en.Current is CodeTypeConstructor) {
					CodeTypeConstructor e2=(CodeTypeConstructor)en.Current;
					iOutput.WriteLine();
					GenerateCommentStatements(e2.Comments);
					if (e2.LinePragma != null) {
						GenerateLinePragmaStart(e2.LinePragma);
					}
					GenerateTypeConstructor(e2);
					if (e2.LinePragma != null) {
						GenerateLinePragmaEnd(e2.LinePragma);
					}
				}
			}
		}
		void GenerateConstructors(CodeTypeDeclaration e) {
			IEnumerator en=e.Members.GetEnumerator();
			while(en.MoveNext()) {
				if (en.Current is CodeConstructor) {
					CodeConstructor e2=(CodeConstructor)en.Current;
					iOutput.WriteLine();
					GenerateCommentStatements(e2.Comments);
					if (e2.LinePragma != null) {
						GenerateLinePragmaStart(e2.LinePragma);
					}
					GenerateConstructor(e2);
					if (e2.LinePragma != null) {
						GenerateLinePragmaEnd(e2.LinePragma);
					}
				}
			}
		}

		void GenerateEvents(CodeTypeDeclaration e) {
			IEnumerator en=e.Members.GetEnumerator();
			while(en.MoveNext()) {
				if (en.Current is CodeMemberEvent) {
					CodeMemberEvent e2=(CodeMemberEvent)en.Current;
					iOutput.WriteLine();
					GenerateCommentStatements(e2.Comments);
					if (e2.LinePragma != null) {
						GenerateLinePragmaStart(e2.LinePragma);
					}
					GenerateEvent(e2);
					if (e2.LinePragma != null) {
						GenerateLinePragmaEnd(e2.LinePragma);
					}
				}
			}
		}
		void GenerateFields(CodeTypeDeclaration e) {
			IEnumerator en=e.Members.GetEnumerator();
			while(en.MoveNext()) {
				if (en.Current is CodeMemberField) {
					CodeMemberField e2=(CodeMemberField)en.Current;
					iOutput.WriteLine();
					GenerateCommentStatements(e2.Comments);
					if (e2.LinePragma != null) {
						GenerateLinePragmaStart(e2.LinePragma);
					}
					GenerateField(e2);
					if (e2.LinePragma != null) {
						GenerateLinePragmaEnd(e2.LinePragma);
					}
				}
			}
		}
		void GenerateMethods(CodeTypeDeclaration e) {
			IEnumerator en=e.Members.GetEnumerator();
			while(en.MoveNext()) {
				if (en.Current is CodeMemberMethod && !(en.Current is CodeTypeConstructor) 
					&& !(en.Current is CodeConstructor)) {
					CodeMemberMethod e2=(CodeMemberMethod)en.Current;
					iOutput.WriteLine();
					GenerateCommentStatements(e2.Comments);
					if (e2.LinePragma != null) {
						GenerateLinePragmaStart(e2.LinePragma);
					}
					if (en.Current is CodeEntryPointMethod) {
						GenerateEntryPointMethod((CodeEntryPointMethod)en.Current);
					}
					else {
						GenerateMethod(e2);
					}
					if (e2.LinePragma != null) {
						GenerateLinePragmaEnd(e2.LinePragma);
					}
				}
			}
		}
		void GenerateNestedTypes(CodeTypeDeclaration e) {
			IEnumerator en=e.Members.GetEnumerator();
			while(en.MoveNext()) {
				if (en.Current is CodeTypeDeclaration) {
					iOutput.WriteLine();
					GenerateType((CodeTypeDeclaration)en.Current);
				}
			}
			iCurrentType.Value = e;
		}
		void GenerateProperties(CodeTypeDeclaration e) {
			IEnumerator en=e.Members.GetEnumerator();
			while(en.MoveNext()) {
				if (en.Current is CodeMemberProperty) {
					CodeMemberProperty e2=(CodeMemberProperty)en.Current;
					iOutput.WriteLine();
					GenerateCommentStatements(e2.Comments);
					if (e2.LinePragma != null) {
						GenerateLinePragmaStart(e2.LinePragma);
					}
					GenerateProperty(e2);
					if (e2.LinePragma != null) {
						GenerateLinePragmaEnd(e2.LinePragma);
					}
				}
			}
		}

		void GenerateConstructor(CodeConstructor e) {
			
			if (e.CustomAttributes.Count > 0) {
				GenerateAttributes(e.CustomAttributes);
			}

			OutputMemberAccessModifier(e.Attributes);
			OutputIdentifier(iCurrentType.Name);
			iOutput.Write("(");
			GenerateParameters(e.Parameters);
			iOutput.Write(")");
			
			CodeExpressionCollection baseArgs = e.BaseConstructorArgs;
			CodeExpressionCollection chainedArgs = e.ChainedConstructorArgs;
			
			if (baseArgs.Count > 0) {
				iOutput.WriteLine(" : ");
				iOutput.Indent += 1;
				iOutput.Indent += 1;
				
				iOutput.Write("base(");
				GenerateExpressions(baseArgs);
				iOutput.Write(")");

				iOutput.Indent -= 1;
				iOutput.Indent -= 1;
			}

			if (chainedArgs.Count > 0) {
				iOutput.WriteLine(" : ");
				iOutput.Indent += 1;			
				iOutput.Indent += 1;			

				iOutput.Write("this(");
				GenerateExpressions(chainedArgs);
				iOutput.Write(")");

				iOutput.Indent -= 1;			
				iOutput.Indent -= 1;			
			}
			StartBracedBlock();
			GenerateStatements(e.Statements);
			EndBracedBlock();
		}
		
		void GenerateEntryPointMethod(CodeEntryPointMethod e) {
			iOutput.Write("public static void Main()");
			StartBracedBlock();
			GenerateStatements(e.Statements);
			EndBracedBlock();
		}

		void GenerateEvent(CodeMemberEvent e) {
			
			if (e.CustomAttributes.Count > 0) {
				GenerateAttributes(e.CustomAttributes);
			}

			if (e.PrivateImplementationType == null) {
				OutputMemberAccessModifier(e.Attributes);
			}
			
			iOutput.Write("event ");
			
			string name = e.Name;
			if (e.PrivateImplementationType != null) {
				name = e.PrivateImplementationType.BaseType + "." + name;
			}
			
			OutputTypeNamePair(e.Type, name);
			
			iOutput.WriteLine(";");
		}
		
		void GenerateField(CodeMemberField e) {
					
			if (iCurrentType.IsEnum) {
				if (e.CustomAttributes.Count > 0) {
					GenerateAttributes(e.CustomAttributes);
				}			
				OutputIdentifier(e.Name);
				if (e.InitExpression != null){
					iOutput.Write(" = ");				
					GenerateExpression(e.InitExpression);
				}	
				iOutput.WriteLine(",");
			}
			else {
				if (e.CustomAttributes.Count > 0) {
					GenerateAttributes(e.CustomAttributes);
				}
				OutputMemberAccessModifier(e.Attributes);
				OutputVTableModifier(e.Attributes);
				OutputFieldScopeModifier(e.Attributes);
				OutputTypeNamePair(e.Type, e.Name);
				if (e.InitExpression != null) {
					iOutput.Write(" = ");
					GenerateExpression(e.InitExpression);
				}
				iOutput.WriteLine(";");						
			}
		}
		
		void GenerateMethod(CodeMemberMethod e) {
			
			if (e.CustomAttributes.Count > 0) {
				GenerateAttributes(e.CustomAttributes);
			}

			if (e.ReturnTypeCustomAttributes.Count > 0) {
				GenerateAttributes(e.ReturnTypeCustomAttributes, "return: ");
			}
			
			if (!iCurrentType.IsInterface) {
				if (e.PrivateImplementationType == null) {
					OutputMemberAccessModifier(e.Attributes);
					OutputVTableModifier(e.Attributes);
					OutputMemberScopeModifier(e.Attributes);
				}
			}
			else {
				OutputVTableModifier(e.Attributes);
			}

			OutputType(e.ReturnType);
			iOutput.Write(" ");
			
			if (e.PrivateImplementationType != null) {
				iOutput.Write(e.PrivateImplementationType.BaseType);
				iOutput.Write(".");
			}
			OutputIdentifier(e.Name);
			iOutput.Write("(");
			GenerateParameters(e.Parameters);
			iOutput.Write(")");
			if (!iCurrentType.IsInterface &&
				(e.Attributes & MemberAttributes.ScopeMask) != MemberAttributes.Abstract) {
				StartBracedBlock();
				if (e.Name=="__BuildControlTree") {
					if (codeCount>0) {
						StringBuilder sb=new StringBuilder();
						for(int i=0;i<codeCount;i++) {
							if (i>0) {
								sb.Append(" + ");
							}
							sb.Append("code"+(i+1));
						}
						iOutput.WriteLine("ri = Produire.CodeDom.RdrAspx.Start("+sb.ToString()+", this);");
					}
					else {			
						iOutput.WriteLine("ri = Produire.CodeDom.RdrAspx.Start(\"\", this);");
					}
				}
				GenerateStatements(e.Statements);
				EndBracedBlock();
			}
			else {
				iOutput.WriteLine(";");
			}
		}
		
		void GenerateProperty(CodeMemberProperty e) {
			
			if (e.CustomAttributes.Count > 0) {
				GenerateAttributes(e.CustomAttributes);
			}

			if (!iCurrentType.IsInterface) {
				if (e.PrivateImplementationType == null) {
					OutputMemberAccessModifier(e.Attributes);
					OutputVTableModifier(e.Attributes);
					OutputMemberScopeModifier(e.Attributes);
				}
			}
			else {
				OutputVTableModifier(e.Attributes);
			}
			OutputType(e.Type);
			iOutput.Write(" ");
			
			if (e.PrivateImplementationType != null && !iCurrentType.IsInterface) {
				iOutput.Write(e.PrivateImplementationType.BaseType);
				iOutput.Write(".");
			}
			
			if (e.Parameters.Count > 0 && string.Compare(e.Name, "Item", true, CultureInfo.InvariantCulture) == 0) {
				iOutput.Write("this[");
				GenerateParameters(e.Parameters);
				iOutput.Write("]");
			}
			else {
				OutputIdentifier(e.Name);
			}
			StartBracedBlock();
			if (e.HasGet) {
				if (iCurrentType.IsInterface ||
					(e.Attributes & MemberAttributes.ScopeMask) == MemberAttributes.Abstract) {
					iOutput.WriteLine("get;");
				}
				else {
					iOutput.Write("get");
					StartBracedBlock();
					GenerateStatements(e.GetStatements);
					EndBracedBlock();
				}
			}
			if (e.HasSet) {
				if (iCurrentType.IsInterface ||
					(e.Attributes & MemberAttributes.ScopeMask) == MemberAttributes.Abstract) {
					iOutput.WriteLine("set;");
				}
				else {
					iOutput.Write("set");
					StartBracedBlock();
					GenerateStatements(e.SetStatements);
					EndBracedBlock();
				}
			}
			EndBracedBlock();
		}
		void GenerateTypeConstructor(CodeTypeConstructor e) {
			iOutput.Write("static ");
			iOutput.Write(iCurrentType.Name);
			iOutput.Write("()");
			StartBracedBlock();
			GenerateStatements(e.Statements);
			EndBracedBlock();
		}
		
		void GenerateStatement(CodeStatement e) {

			if (e.LinePragma != null) {
				GenerateLinePragmaStart(e.LinePragma);
			}

			if (e is CodeCommentStatement) {
				GenerateCommentStatement((CodeCommentStatement)e);
			}
			else if (e is CodeMethodReturnStatement) {
				GenerateMethodReturnStatement((CodeMethodReturnStatement)e);
			}
			else if (e is CodeConditionStatement) {
				GenerateConditionStatement((CodeConditionStatement)e);
			}
			else if (e is CodeTryCatchFinallyStatement) {
				GenerateTryCatchFinallyStatement((CodeTryCatchFinallyStatement)e);
			}
			else if (e is CodeAssignStatement) {
				GenerateAssignStatement((CodeAssignStatement)e);
			}
			else if (e is CodeExpressionStatement) {
				GenerateExpressionStatement((CodeExpressionStatement)e);
			}
			else if (e is CodeIterationStatement) {
				GenerateIterationStatement((CodeIterationStatement)e);
			}
			else if (e is CodeThrowExceptionStatement) {
				GenerateThrowExceptionStatement((CodeThrowExceptionStatement)e);
			}
			else if (e is CodeSnippetStatement) {
				GenerateSnippetStatement((CodeSnippetStatement)e);
			}
			else if (e is CodeVariableDeclarationStatement) {
				GenerateVariableDeclarationStatement((CodeVariableDeclarationStatement)e);
			}
			else if (e is CodeAttachEventStatement) {
				GenerateAttachEventStatement((CodeAttachEventStatement)e);
			}
			else if (e is CodeRemoveEventStatement) {
				GenerateRemoveEventStatement((CodeRemoveEventStatement)e);
			}
			else if (e is CodeGotoStatement) {
				GenerateGotoStatement((CodeGotoStatement)e);
			}
			else if (e is CodeLabeledStatement) {
				GenerateLabeledStatement((CodeLabeledStatement)e);
			}
			else {
				throw new ArgumentException(
					string.Format(InvalidElementType, e.GetType().FullName), "e");
			}
		
			if (e.LinePragma != null) {
				GenerateLinePragmaEnd(e.LinePragma);		
			}		
		}
		void GenerateAssignStatement(CodeAssignStatement e) {
			GenerateExpression(e.Left);
			iOutput.Write(" = ");
			GenerateExpression(e.Right);
			if (!inForLoop) {
				iOutput.WriteLine(";");
			}
		}
		
		void GenerateAttachEventStatement(CodeAttachEventStatement e) {
			GenerateEventReferenceExpression(e.Event);
			iOutput.Write(" += ");
			GenerateExpression(e.Listener);
			iOutput.WriteLine(";");
		}
		
		void GenerateCommentStatement(CodeCommentStatement e) {
			GenerateComment(e.Comment);
		}
		
		void GenerateConditionStatement(CodeConditionStatement e) {
			iOutput.Write("if (");
			GenerateExpression(e.Condition);
			iOutput.Write(")");
			StartBracedBlock();
			GenerateStatements(e.TrueStatements);
			EndBracedBlock();
			if (e.FalseStatements.Count > 0) {
				iOutput.Write("else");
				StartBracedBlock();
				GenerateStatements(e.FalseStatements);
				EndBracedBlock();
			}		
		}

		void GenerateExpressionStatement(CodeExpressionStatement e) {
			GenerateExpression(e.Expression);
			if (!inForLoop) {
				iOutput.WriteLine(";");			
			}
		}
		
		void GenerateGotoStatement(CodeGotoStatement e) {
			iOutput.Write("goto ");
			iOutput.Write(e.Label);
			iOutput.WriteLine(";");
		}

		void GenerateIterationStatement(CodeIterationStatement e) {
			inForLoop = true;
			iOutput.Write("for (");
			GenerateStatement(e.InitStatement);
			iOutput.Write("; ");
			GenerateExpression(e.TestExpression);
			iOutput.Write("; ");
			GenerateStatement(e.IncrementStatement);
			iOutput.Write(")");
			StartBracedBlock();
			inForLoop = false;
			GenerateStatements(e.Statements);
			EndBracedBlock();
		}
		
		void GenerateLabeledStatement(CodeLabeledStatement e) {
			iOutput.Indent -= 1;
			iOutput.Write(e.Label);
			iOutput.WriteLine(":");
			iOutput.Indent += 1;
			if (e.Statement != null) {
				GenerateStatement(e.Statement);
			}
		}

		void GenerateMethodReturnStatement(CodeMethodReturnStatement e) {
			iOutput.Write("return");
			if (e.Expression != null) {
				iOutput.Write(" ");
				GenerateExpression(e.Expression);
			}
			iOutput.WriteLine(";");
		}
		
		void GenerateParameterDeclarationExpression(CodeParameterDeclarationExpression e) {
			if (e.CustomAttributes.Count > 0) {
				GenerateAttributes(e.CustomAttributes, null, true);
			}
			
			OutputDirection(e.Direction);
			OutputTypeNamePair(e.Type, e.Name);
		}
		
		void GeneratePropertyReferenceExpression(CodePropertyReferenceExpression e) {
			if (e.TargetObject != null) {
				GenerateExpression(e.TargetObject);
				iOutput.Write(".");
			}
			OutputIdentifier(e.PropertyName);
		}
		void GenerateRemoveEventStatement(CodeRemoveEventStatement e) {
			GenerateEventReferenceExpression(e.Event);
			iOutput.Write(" -= ");
			GenerateExpression(e.Listener);
			iOutput.WriteLine(";");		
		}
		
		void GenerateThrowExceptionStatement(CodeThrowExceptionStatement e) {
			iOutput.Write("throw");
			if (e.ToThrow != null) {
				iOutput.Write(" ");
				GenerateExpression(e.ToThrow);
			}
			iOutput.WriteLine(";");		
		}
		
		void GenerateTryCatchFinallyStatement(CodeTryCatchFinallyStatement e) {
			iOutput.Write("try");
			StartBracedBlock();
			GenerateStatements(e.TryStatements);
			EndBracedBlock();
			CodeCatchClauseCollection catches = e.CatchClauses;
			if (catches.Count > 0) {
				IEnumerator en = catches.GetEnumerator();
				while(en.MoveNext()) {
					CodeCatchClause current = (CodeCatchClause)en.Current;
					iOutput.Write("catch (");
					OutputType(current.CatchExceptionType);
					iOutput.Write(" ");
					OutputIdentifier(current.LocalName);
					iOutput.Write(")");
					StartBracedBlock();
					GenerateStatements(current.Statements);
					EndBracedBlock();
				}
			}

			CodeStatementCollection finallyStatements = e.FinallyStatements;
			if (finallyStatements.Count > 0) {
				iOutput.Write("finally");
				StartBracedBlock();
				GenerateStatements(finallyStatements);
				EndBracedBlock();
			}
						
		}
		
		void GenerateVariableDeclarationStatement(CodeVariableDeclarationStatement e) {
			OutputTypeNamePair(e.Type, e.Name);
			if (e.InitExpression != null) {
				iOutput.Write(" = ");
				GenerateExpression(e.InitExpression);
			}
			if (!inForLoop) {
				iOutput.WriteLine(";");
			}
		}
		
		/*
		 * Generation methods - Expression
		 *
		 */

		void GenerateExpression(CodeExpression e) {
			
			if (e is CodeArrayCreateExpression) {
				GenerateArrayCreateExpression((CodeArrayCreateExpression)e);
			}
			else if (e is CodeBaseReferenceExpression) {
				GenerateBaseReferenceExpression((CodeBaseReferenceExpression)e);
			}
			else if (e is CodeBinaryOperatorExpression) {
				GenerateBinaryOperatorExpression((CodeBinaryOperatorExpression)e);
			}
			else if (e is CodeCastExpression) {
				GenerateCastExpression((CodeCastExpression)e);
			}
			else if (e is CodeDelegateCreateExpression) {
				GenerateDelegateCreateExpression((CodeDelegateCreateExpression)e);
			}
			else if (e is CodeFieldReferenceExpression) {
				GenerateFieldReferenceExpression((CodeFieldReferenceExpression)e);
			}
			else if (e is CodeArgumentReferenceExpression) {
				GenerateArgumentReferenceExpression((CodeArgumentReferenceExpression)e);
			}
			else if (e is CodeVariableReferenceExpression) {
				GenerateVariableReferenceExpression((CodeVariableReferenceExpression)e);
			}
			else if (e is CodeIndexerExpression) { 
				GenerateIndexerExpression((CodeIndexerExpression)e);
			}
			else if (e is CodeArrayIndexerExpression) {
				GenerateArrayIndexerExpression((CodeArrayIndexerExpression)e);
			}
			else if (e is CodeSnippetExpression) {
				GenerateSnippetExpression((CodeSnippetExpression)e);
			}
			else if (e is CodeMethodInvokeExpression) {
				GenerateMethodInvokeExpression((CodeMethodInvokeExpression)e);
			}
			else if (e is CodeMethodReferenceExpression) {
				GenerateMethodReferenceExpression((CodeMethodReferenceExpression)e);
			}
			else if (e is CodeEventReferenceExpression) {
				GenerateEventReferenceExpression((CodeEventReferenceExpression)e);
			}
			else if (e is CodeDelegateInvokeExpression) {
				GenerateDelegateInvokeExpression((CodeDelegateInvokeExpression)e);
			}
			else if (e is CodeObjectCreateExpression) {
				GenerateObjectCreateExpression((CodeObjectCreateExpression)e);
			}
			else if (e is CodeParameterDeclarationExpression) {
				GenerateParameterDeclarationExpression((CodeParameterDeclarationExpression)e);
			}
			else if (e is CodeDirectionExpression) {
				GenerateDirectionExpression((CodeDirectionExpression)e);
			}
			else if (e is CodePrimitiveExpression) {
				GeneratePrimitiveExpression((CodePrimitiveExpression)e);
			}
			else if (e is CodePropertyReferenceExpression) {
				GeneratePropertyReferenceExpression((CodePropertyReferenceExpression)e);
			}
			else if (e is CodePropertySetValueReferenceExpression) {
				GeneratePropertySetValueReferenceExpression((CodePropertySetValueReferenceExpression)e);
			}
			else if (e is CodeThisReferenceExpression) {
				GenerateThisReferenceExpression((CodeThisReferenceExpression)e);
			}
			else if (e is CodeTypeReferenceExpression) {
				GenerateTypeReferenceExpression((CodeTypeReferenceExpression)e);
			}
			else if (e is CodeTypeOfExpression) {
				GenerateTypeOfExpression((CodeTypeOfExpression)e);
			}
			else {
				if (e == null) {
					throw new ArgumentNullException("e");
				}
				else {
					throw new ArgumentException(
						string.Format(InvalidElementType, e.GetType().FullName), "e");
				}
			}
		}
		
		void GenerateArgumentReferenceExpression(CodeArgumentReferenceExpression e) {
			OutputIdentifier(e.ParameterName);
		}
		
		void GenerateArrayCreateExpression(CodeArrayCreateExpression e) {
			iOutput.Write("new ");

			CodeExpressionCollection init = e.Initializers;
			if (init.Count > 0) {
				OutputType(e.CreateType);
				if (e.CreateType.ArrayRank == 0) {
					iOutput.Write("[]");
				}
				iOutput.WriteLine(" {");
				iOutput.Indent += 1;
				GenerateExpressions(init, true);
				iOutput.Indent -= 1;
				iOutput.Write("}");
			}
			else {
				iOutput.Write(GetBaseTypeOutput(e.CreateType.BaseType));
				iOutput.Write("[");
				if (e.SizeExpression != null) {
					GenerateExpression(e.SizeExpression);
				}
				else {
					iOutput.Write(e.Size);
				}
				iOutput.Write("]");
			}
		}
		
		void GenerateArrayIndexerExpression(CodeArrayIndexerExpression e) {
			GenerateExpression(e.TargetObject);
			iOutput.Write("[");
			bool first = true;
			foreach(CodeExpression idx in e.Indices) {
				if (first) {
					first = false;
				}
				else {
					iOutput.Write(", ");
				}
				GenerateExpression(idx);
			}
			iOutput.Write("]");
		}
		
		void GenerateBaseReferenceExpression(CodeBaseReferenceExpression e) {
			iOutput.Write("base");
		}
		
		void GenerateBinaryOperatorExpression(CodeBinaryOperatorExpression e) {

			bool indentExtraForContinuedLine = false;

			iOutput.Write("(");
			GenerateExpression(e.Left);
			iOutput.Write(" ");
			if (e.Left is CodeBinaryOperatorExpression || e.Right is CodeBinaryOperatorExpression) {
				if (!inNestedBinary) {
					indentExtraForContinuedLine = true;
					inNestedBinary = true;
					iOutput.Indent += 3;
				}
				
				iOutput.WriteLine();
			}
			OutputOperator(e.Operator);
			iOutput.Write(" ");
			GenerateExpression(e.Right);
			iOutput.Write(")");
			
			if (indentExtraForContinuedLine) {
				iOutput.Indent -= 3;
				inNestedBinary = false;
			}	
		}
		void GenerateCastExpression(CodeCastExpression e) {
			iOutput.Write("((");
			OutputType(e.TargetType);
			iOutput.Write(")(");
			GenerateExpression(e.Expression);
			iOutput.Write("))");
		}
		void GenerateDelegateCreateExpression(CodeDelegateCreateExpression e) {
			iOutput.Write("new ");
			OutputType(e.DelegateType);
			iOutput.Write("(");
			GenerateExpression(e.TargetObject);
			iOutput.Write(".");
			OutputIdentifier(e.MethodName);
			iOutput.Write(")");
		}
		
		void GenerateDelegateInvokeExpression(CodeDelegateInvokeExpression e) {
			if (e.TargetObject != null) {
				GenerateExpression(e.TargetObject);
			}
			iOutput.Write("(");
			GenerateExpressions(e.Parameters);
			iOutput.Write(")");
		}
		
		void GenerateDirectionExpression(CodeDirectionExpression e) {
			OutputDirection(e.Direction);
			GenerateExpression(e.Expression);
		}
		
		void GenerateEventReferenceExpression(CodeEventReferenceExpression e) {
			if (e.TargetObject != null) {
				GenerateExpression(e.TargetObject);
				iOutput.Write(".");
			}
			OutputIdentifier(e.EventName);
		}
		
		void GenerateFieldReferenceExpression(CodeFieldReferenceExpression e) {
			if (e.TargetObject != null) {
				GenerateExpression(e.TargetObject);
				iOutput.Write(".");
			}
			OutputIdentifier(e.FieldName);
		}

		void GenerateIndexerExpression(CodeIndexerExpression e) {
			GenerateExpression(e.TargetObject);
			iOutput.Write("[");
			bool first = true;
			foreach(CodeExpression idx in e.Indices) {
				if (first) {
					first = false;
				}
				else {
					iOutput.Write(", ");
				}
				GenerateExpression(idx);
			}
			iOutput.Write("]");
		}
		
		void GenerateMethodInvokeExpression(CodeMethodInvokeExpression e) {
			GenerateMethodReferenceExpression(e.Method);
			iOutput.Write("(");
			GenerateExpressions(e.Parameters);
			iOutput.Write(")");
		}
		
		void GenerateMethodReferenceExpression(CodeMethodReferenceExpression e) {
			if (e.TargetObject != null) {
				if (e.TargetObject is CodeBinaryOperatorExpression) {
					iOutput.Write("(");
					GenerateExpression(e.TargetObject);
					iOutput.Write(")");
				}
				else {
					GenerateExpression(e.TargetObject);
				}
				iOutput.Write(".");
			}
			OutputIdentifier(e.MethodName);
		}

		void GenerateObjectCreateExpression(CodeObjectCreateExpression e) {
			iOutput.Write("new ");
			OutputType(e.CreateType);
			iOutput.Write("(");
			GenerateExpressions(e.Parameters);
			iOutput.Write(")");
		}
		
		void GeneratePrimitiveExpression(CodePrimitiveExpression e) {
			if (e.Value == null) {
				iOutput.Write("null");
			}
			else if (e.Value is string) {
				iOutput.Write(QuoteSnippetString((string)e.Value));
			}
			else if (e.Value is char) {
				GeneratePrimitiveChar((char)e.Value);
			}
			else if (e.Value is byte) {
				iOutput.Write(((byte)e.Value).
					ToString(CultureInfo.InvariantCulture));
			}
			else if (e.Value is short) {
				iOutput.Write(((short)e.Value).
					ToString(CultureInfo.InvariantCulture));
			}
			else if (e.Value is int) {
				iOutput.Write(((int)e.Value).
					ToString(CultureInfo.InvariantCulture));
			}
			else if (e.Value is long) {
				iOutput.Write(((long)e.Value).
					ToString(CultureInfo.InvariantCulture));
			}
			else if (e.Value is float) {
				iOutput.Write(((float)e.Value).
					ToString(CultureInfo.InvariantCulture));
				iOutput.Write('F');
			}
			else if (e.Value is double) {
				iOutput.Write(((double)e.Value).
					ToString("R", CultureInfo.InvariantCulture));
			}
			else if (e.Value is decimal) {
				iOutput.Write(((decimal)e.Value).
					ToString(CultureInfo.InvariantCulture));
				iOutput.Write('m');
			}
			else if (e.Value is bool) {
				iOutput.Write(((bool)e.Value) ? "true" : "false");
			}
			else {
				throw new ArgumentException(
					string.Format(InvalidPrimitiveType, e.Value.GetType().ToString()));
			}
		}
		
		void GeneratePropertySetValueReferenceExpression(CodePropertySetValueReferenceExpression e) {
			iOutput.Write("value");
		}
		
		void GenerateThisReferenceExpression(CodeThisReferenceExpression e) {
			iOutput.Write("this");
		}
		void GenerateTypeOfExpression(CodeTypeOfExpression e) {
			iOutput.Write("typeof(");
			OutputType(e.Type);
			iOutput.Write(")");
		}
		void GenerateTypeReferenceExpression(CodeTypeReferenceExpression e) {
			OutputType(e.Type);
		}
		void GenerateVariableReferenceExpression(CodeVariableReferenceExpression e) {
			OutputIdentifier(e.VariableName);
		}
		
		/*
		 * Generation methods - other
		 *
		 */		
		
		void GenerateAttributeDeclarationsStart(CodeAttributeDeclarationCollection attributes) {
			iOutput.Write("[");
		}
		void GenerateAttributeDeclarationsEnd(CodeAttributeDeclarationCollection attributes) {
			iOutput.Write("]");
		}
		void GenerateAttributes(CodeAttributeDeclarationCollection attributes) {
			GenerateAttributes(attributes, null, false);
		}
			
		void GenerateAttributes(CodeAttributeDeclarationCollection attributes, string prefix) {
			GenerateAttributes(attributes, prefix, false);
		}
		void GenerateAttributes(CodeAttributeDeclarationCollection attributes, string prefix, bool inLine) {
			if (attributes.Count == 0)
				return;
			IEnumerator en = attributes.GetEnumerator();
			while(en.MoveNext()) {
				GenerateAttributeDeclarationsStart(attributes);
				if (prefix != null) {
					iOutput.Write(prefix);
				}
				CodeAttributeDeclaration current = (CodeAttributeDeclaration)en.Current;
				iOutput.Write(GetBaseTypeOutput(current.Name));
				iOutput.Write("(");
				bool firstArg = true;
				foreach (CodeAttributeArgument arg in current.Arguments) {
					if (firstArg) {
						firstArg = false;
					}
					else {
						iOutput.Write(", ");
					}
					OutputAttributeArgument(arg);
				}
				iOutput.Write(")");
				GenerateAttributeDeclarationsEnd(attributes);
				if (inLine) {
					iOutput.Write(" ");
				}
				else {
					iOutput.WriteLine();
				}
			}
		}
		void OutputAttributeDeclarations(CodeAttributeDeclarationCollection attributes) {
			
			if (attributes.Count == 0) {
				return;
			}
			
			GenerateAttributeDeclarationsStart(attributes);	
			bool firstAttribute = true;			
			IEnumerator en = attributes.GetEnumerator();			
			while(en.MoveNext()) {

				if (firstAttribute) {
					firstAttribute = false;
				}
				else {
					iOutput.WriteLine(", "); 
				}				
				CodeAttributeDeclaration current = (CodeAttributeDeclaration)en.Current;				
				iOutput.Write(current.Name);
				iOutput.Write("(");				
				bool firstArg = true;
				foreach (CodeAttributeArgument arg in current.Arguments) {					
					if (firstArg) {
						firstArg = false;
					}
					else {
						iOutput.Write(", ");
					}					
					OutputAttributeArgument(arg);
				}				
				iOutput.Write(")");
			}	
			GenerateAttributeDeclarationsEnd(attributes);
		}
		
		void OutputAttributeArgument(CodeAttributeArgument arg) {
			if (arg.Name != null && arg.Name.Length > 0) {
				OutputIdentifier(arg.Name);
				iOutput.Write("=");
			}
			GenerateExpression(arg.Value);
		}
		
		void GenerateComment(CodeComment e) {
			if (e.DocComment) {
				iOutput.Write("/// ");
			}
			else {
				iOutput.Write("// ");
			}
			iOutput.WriteLine(StringUtils.ConvertToCommentEscapeCodes(e.Text));		
		}
		
		void GenerateLinePragmaStart(CodeLinePragma e) {
			iOutput.Write("#line ");
			iOutput.Write(e.LineNumber);
			iOutput.Write(" \"");
			iOutput.Write(e.FileName);
			iOutput.Write("\"");
			iOutput.WriteLine();
		}
		
		void GenerateLinePragmaEnd(CodeLinePragma e) {
			iOutput.WriteLine();
			iOutput.WriteLine("#line default");		
		}
		
		void GenerateCommentStatements(CodeCommentStatementCollection e) {
			foreach(CodeCommentStatement comment in e) {
				GenerateCommentStatement(comment);			
			}
		}
		
		void GenerateExpressions(CodeExpressionCollection expressions) {
			GenerateExpressions(expressions, false);
		}
		void GenerateExpressions(CodeExpressionCollection expressions, bool newlineBetweenItems) {
			bool first = true;
			IEnumerator en = expressions.GetEnumerator();
			iOutput.Indent += 1;
			while(en.MoveNext()) {
				if (first) {
					first = false;
				}
				else {
					if (newlineBetweenItems) {
						iOutput.WriteLine(",");
					}
					else {
						iOutput.Write(", ");
					}
				}
				GenerateExpression((CodeExpression)en.Current);
			}
			iOutput.Indent -= 1;
		}
		void GenerateNamespaces(CodeNamespaceCollection e) {
			foreach(CodeNamespace n in e) {
				GenerateNamespace(n);
			}
		}
		void GenerateParameters(CodeParameterDeclarationExpressionCollection parameters) {			
			
			bool first = true;
			bool multiline = parameters.Count > ParameterMultilineThreshold;
			
			if ( multiline ) {
				iOutput.Indent += 3;			
			}
			
			IEnumerator en = parameters.GetEnumerator();
			while (en.MoveNext()) {
			
				CodeParameterDeclarationExpression current = 
					(CodeParameterDeclarationExpression)en.Current;
			
				if (first) {
					first = false;
				}
				else {
					iOutput.Write(", ");
				}

				if ( multiline ) {
				    iOutput.WriteLine();
				}
				
				GenerateExpression(current);
			}
			
			if ( multiline ) {
				iOutput.Indent -= 3;			
			}						
		}

		void GenerateStatements(CodeStatementCollection stms) {
			IEnumerator en = stms.GetEnumerator();
			while(en.MoveNext()) {
				GenerateStatement((CodeStatement)en.Current);
			}
		}
		
		void GenerateTypes(CodeTypeDeclarationCollection e) {
			foreach(CodeTypeDeclaration current in e) {
				iOutput.WriteLine();
				GenerateType(current);
			}
		}
		
		void GeneratePrimitiveChar(char c) {
			iOutput.Write('\'');
			switch (c) {
				case '\t':
					iOutput.Write("\\t");
					break;
				case '\n':
					iOutput.Write("\\n");
					break;
				case '\r':
					iOutput.Write("\\r");
					break;
				case '"':
					iOutput.Write("\\\"");
					break;
				case '\'':
					iOutput.Write("\\'");
					break;
				case '\\':
					iOutput.Write("\\\\");
					break;
				case '\0':
					iOutput.Write("\\0");
					break;
				case '\u2028':
					iOutput.Write("\\u2028");
					break;
				case '\u2029':
					iOutput.Write("\\u2029");
					break;
				default:
					iOutput.Write(c);
					break;
			}
			iOutput.Write('\'');
		}
		
		string QuoteSnippetString(string value) {
			return StringUtils.QuoteStringCStyle(value, 80);
		}
		void OutputType(CodeTypeReference typeRef) {
			iOutput.Write(GetTypeOutput(typeRef));
		}

		string GetTypeOutput(CodeTypeReference typeRef) {
			string s;
			
			if (typeRef.ArrayElementType != null) {
				s = GetTypeOutput(typeRef.ArrayElementType);
			}
			else {
				s = GetBaseTypeOutput(typeRef.BaseType);
			}

			if (typeRef.ArrayRank > 0) {
				char[] results = new char[typeRef.ArrayRank + 1];
				results[0] = '[';
				results[typeRef.ArrayRank] = ']';
				for(int i = 1; i < typeRef.ArrayRank; i++) {
					results[i] = ',';
				}
				s += new string(results);
			}
			
			return s;
		}
		
		string GetBaseTypeOutput(string baseType) {
			string s = Identifier.CreateEscaped(baseType);
			
			if ( s.Length == 0 ) {
				s = "void";
			}
			else {
				if ( s == "System.Int16" ) {
					s = "short";
				}
				else if ( s == "System.Int32" ) {
					s = "int";
				}
				else if (s == "System.Int64") {
					s = "long";
				}
				else if (s == "System.String") {
					s = "string";
				}
				else if (s == "System.Object") {
					s = "object";
				}
				else if ( s == "System.Boolean" ) {
					s = "bool";		
				}
				else if ( s == "System.Void" ) {
					s = "void";
	            }
				else if ( s == "System.Char" ) {
					s = "char";
	            }
				else {
					s = s.Replace('+', '.');
				}
			}
			return s;
		}

		void OutputIdentifier(string ident) {
			iOutput.Write(Identifier.CreateEscaped(ident));
		}

		void StartBracedBlock() {
			iOutput.WriteLine();
			iOutput.Write(DefaultStartBlock);
			iOutput.Indent += 1;			
		}

		void EndBracedBlock() {
			iOutput.Indent -= 1;
			iOutput.WriteLine("}");
		}
		
		/*
		 * Output methods
		 *
		 */

		void OutputVTableModifier(MemberAttributes attributes) {
			MemberAttributes newModifier =
				attributes & MemberAttributes.VTableMask;
			if ( newModifier != MemberAttributes.New ) {
				return;
			}
			iOutput.Write("new ");
		}

		void OutputMemberScopeModifier(MemberAttributes attributes) {
			switch (attributes & MemberAttributes.ScopeMask) {
				case MemberAttributes.Abstract: {
						iOutput.Write("abstract ");
						break;
					}
				case MemberAttributes.Final: {
						break;
					}
				case MemberAttributes.Static: {
						iOutput.Write("static ");
						break;
					}
				case MemberAttributes.Override: {
						iOutput.Write("override ");
						break;
					}
				default: {
						iOutput.Write("virtual ");
						break;
					}
			}
		}

		void OutputFieldScopeModifier(MemberAttributes attributes) {
			switch (attributes & MemberAttributes.ScopeMask) {
				case MemberAttributes.Static: {
					iOutput.Write("static ");
						break;
					}
				case MemberAttributes.Const: {
						iOutput.Write("const ");						
						break;
					}
			}
		}
		void OutputTypeAttributes(CodeTypeDeclaration e) {
			TypeAttributes attributes = e.TypeAttributes;
			switch (attributes & TypeAttributes.VisibilityMask) {
				case TypeAttributes.Public :
				case TypeAttributes.NestedPublic:
					iOutput.Write("public ");
					break;
				case TypeAttributes.NestedPrivate:
					iOutput.Write("private ");
					break;
			}
			if (e.IsStruct) {
				iOutput.Write("struct ");
				return;
			}
			if (e.IsEnum) {
				iOutput.Write("enum ");
				return;
			}
			if (e.IsInterface) {
				iOutput.Write("interface ");
				return;
			}
			if (e.IsClass) {
				if ((attributes & TypeAttributes.Sealed) != 0) {
					iOutput.Write("sealed ");
				}
				
				if ((attributes & TypeAttributes.Abstract) != 0) {
					iOutput.Write("abstract ");
				}
				iOutput.Write("partial class ");
			}
		}

		void OutputDirection(FieldDirection dir) {
			switch(dir) {
				case FieldDirection.Out: {
						iOutput.Write("out ");
						break;
					}
				case FieldDirection.Ref: {
						iOutput.Write("ref ");
						break;
					}
				case FieldDirection.In:
					break;
			}
		}

		void OutputMemberAccessModifier(MemberAttributes attributes) {
			switch (attributes & MemberAttributes.AccessMask) {
				case MemberAttributes.Assembly : {
						iOutput.Write("internal ");
						break;
					}
				case MemberAttributes.FamilyAndAssembly: {
						iOutput.Write("/*FamANDAssem*/ internal ");
						break;
					}
				case MemberAttributes.Family: {
						iOutput.Write("protected ");
						break;
					}
				case MemberAttributes.FamilyOrAssembly: {
						iOutput.Write("protected internal ");
						break;
					}
				case MemberAttributes.Private: {
						iOutput.Write("private ");
						break;
					}
				case MemberAttributes.Public: {
						iOutput.Write("public ");
						break;
					}
			}
		}

		void OutputTypeNamePair(CodeTypeReference typeRef, string name) {
			OutputType(typeRef);
			iOutput.Write(" ");
			OutputIdentifier(name);
		}
		
		void OutputOperator(CodeBinaryOperatorType op) {
			switch (op) {
				case CodeBinaryOperatorType.Add: {
						iOutput.Write("+");
						break;
					}
				case CodeBinaryOperatorType.Subtract: {
						iOutput.Write("-");
						break;
					}
				case CodeBinaryOperatorType.Multiply: {
						iOutput.Write("*");
						break;
					}
				case CodeBinaryOperatorType.Divide: {
						iOutput.Write("/");
						break;
					}
				case CodeBinaryOperatorType.Modulus: {
						iOutput.Write("%");
						break;
					}
				case CodeBinaryOperatorType.Assign: {
						iOutput.Write("=");
						break;
					}
				case CodeBinaryOperatorType.IdentityInequality: {
						iOutput.Write("!=");
						break;
					}
				case CodeBinaryOperatorType.IdentityEquality: {
						iOutput.Write("==");
						break;
					}
				case CodeBinaryOperatorType.ValueEquality: {
						iOutput.Write("==");
						break;
					}
				case CodeBinaryOperatorType.BitwiseOr: {
						iOutput.Write("|");
						break;
					}
				case CodeBinaryOperatorType.BitwiseAnd: {
						iOutput.Write("&");
						break;
					}
				case CodeBinaryOperatorType.BooleanOr: {
						iOutput.Write("||");
						break;
					}
				case CodeBinaryOperatorType.BooleanAnd: {
						iOutput.Write("&&");
						break;
					}
				case CodeBinaryOperatorType.LessThan: {
						iOutput.Write("<");
						break;
					}
				case CodeBinaryOperatorType.LessThanOrEqual: {
						iOutput.Write("<=");
						break;
					}
				case CodeBinaryOperatorType.GreaterThan: {
						iOutput.Write(">");
						break;
					}
				case CodeBinaryOperatorType.GreaterThanOrEqual: {
						iOutput.Write(">=");
						break;
					}
			}
		}		
	}
}
