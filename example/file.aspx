<%@ Page Language="rdr" %><%
応答のContentTypeは、「application/octet-stream」
応答として「sample.txt」というファイルを送る
応答として「missing.txt」というファイルを送る
%>