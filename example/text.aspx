<%@ Page Language="rdr" %><%
応答のエンコードは、「shift_jis」
応答のContentTypeは、「text/plain」
要求から「name」という引数を取得する
応答として「こんにちは、」&それ&「さん」を送る
%>