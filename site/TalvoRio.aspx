<%@ Page Language="C#" Inherits="TalvoRio.TalvoRio" %>
