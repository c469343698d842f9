<%@ Page Language="C#" Inherits="TalvoRio.QuaroLin_Diy" %>
