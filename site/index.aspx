<%@ Page Language="C#" Inherits="TalvoRio.index" %>
