<%@ Page Language="rdr" %><%
応答のContentTypeは、「text/plain」
要求から「v」という引数を取得する
応答として「set」というそれをクッキーへ設定する
応答として「X-Echo」という「echo:」&それをヘッダへ設定する
要求から「old」というクッキーを取得する
Cは、それ
Cの内容は、Cの内容&「-changed」
Cのパスは、「/changed」
CのHTTPのみは、はい
応答としてCを設定する
応答として「gone」というクッキーを削除する
%>
Cookies and a header set.
