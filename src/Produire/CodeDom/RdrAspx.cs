using System.Web.UI;
using RdrWebServer;

namespace Produire.CodeDom
{
	//=============================================================
	//
	// ページのスクリプト
	//
	//=============================================================
	public class RdrAspx
	{
		/// <summary>
		/// Makes the runtime, registers a 要求 and an 応答 built on the page, runs the page's
		/// start code (its script blocks) and returns the runtime that the page keeps as ri.
		/// </summary>
		public static PInteractive Start( string code, Page page )
		{
			var engine = new ScriptEngine();
			engine.Register( new 要求( engine, page ) );
			engine.Register( new 応答( engine, page ) );
			engine.Run( code );
			return engine;
		}
	}
}
