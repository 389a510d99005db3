/*
 * Tracks the CodeDom type currently being generated and sorts it once, when it is set, into a
 * delegate, enum, interface, struct, class or unknown kind, so later checks only compare the
 * stored kind.
 */
using System.CodeDom;

namespace Produire.CodeDom
{
	//=============================================================
	//
	// 生成中の型
	//
	//=============================================================
	internal struct CurrentTypeInfo
	{
		CodeTypeDeclaration value;
		TypeKind kind;

		public CodeTypeDeclaration Value
		{
			get { return value; }
			set
			{
				this.value = value;
				// A CodeTypeDelegate is also a CodeTypeDeclaration, so it is tested before the
				// flags. A null value is stored first and then throws on IsEnum, and Name throws
				// until a value is set.
				if( value is CodeTypeDelegate )
					kind = TypeKind.Delegate;
				else if( value.IsEnum )
					kind = TypeKind.Enum;
				else if( value.IsInterface )
					kind = TypeKind.Interface;
				else if( value.IsStruct )
					kind = TypeKind.Struct;
				else if( value.IsClass )
					kind = TypeKind.Class;
				else
					kind = TypeKind.Unknown;
			}
		}

		public string Name
		{
			get { return value.Name; }
		}

		public bool IsDelegate
		{
			get { return kind == TypeKind.Delegate; }
		}

		public bool IsEnum
		{
			get { return kind == TypeKind.Enum; }
		}

		public bool IsInterface
		{
			get { return kind == TypeKind.Interface; }
		}
	}
}
