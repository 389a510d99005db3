<%@ Page Language="rdr" %><%
要求から「name」という引数を取得する
応答として「index.aspx?name=」&それへリダイレクトする
%>