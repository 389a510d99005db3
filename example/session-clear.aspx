<%@ Page Language="rdr" %>
<% 応答としてセッション項目をクリアする %>
Cleared.
