<%@ Page Language="rdr" %>
<script runat="server">
人とは
名前とは
終わり
</script>
<% 応答のContentTypeは、「text/plain」 %>
text: <% 要求から「text」というセッション項目を取得する %><%= それ %>
number: <% 要求から「number」というセッション項目を取得する %><%= それ %>
person: <% 要求から「person」というセッション項目を取得する %><%= それの名前 %>
