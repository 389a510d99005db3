<%@ Page Language="rdr" %>
<script runat="server">
要求から「name」という引数を取得する
名前は、それ
</script>
<html>
<head><meta charset="utf-8"><title>挨拶</title></head>
<body>
<p><% 応答として「こんにちは、」&名前&「さん。」を送る %></p>
<p>名前: <%= 名前 %></p>
</body>
</html>
