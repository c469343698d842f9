<%@ Page Language="C#" Inherits="ObraLix.QuaroLin_Install" %>
<form id="form1" runat="server"></form>
