<%@ Page Language="C#" Inherits="LanlaTia.LanlaTia" %>
