<%@ Page Language="C#" Inherits="SyvaZa.SyvaZa" %>
