<%@ Page Language="C#" Inherits="PelveTra.QuaroLin_Msg" %>
