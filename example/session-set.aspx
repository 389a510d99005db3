<%@ Page Language="rdr" %>
<script runat="server">
人とは
名前とは
終わり
</script>
<%
要求から「text」という引数を取得する
応答として「text」というそれをセッション項目へ設定する
応答として「number」という2027をセッション項目へ設定する
人を作る
Pは、それ
要求から「name」という引数を取得する
Pの名前は、それ
応答として「person」というPをセッション項目へ設定する
%>
Stored.
