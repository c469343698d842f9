<%@ Page Language="C#" Inherits="ObraLix.ObraLix" %>
