<%@ Page Language="C#" Inherits="TalvoRio.QuaroLin_UpLoad" %>
<form id="Reg" runat="server" enctype="multipart/form-data"><input type="file" id="UpFileName" runat="server" /> <asp:Button id="Up" runat="server" Text="上传" OnClick="Up_Click" /></form>
