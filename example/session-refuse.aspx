<%@ Page Language="rdr" %>
<% 応答として「arguments」という要求の引数一覧をセッション項目へ設定する %>
