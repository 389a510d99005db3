<%@ Page Language="rdr" %>
<% 応答としてセッション項目をすべて消す %>
Erased.
