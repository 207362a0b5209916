<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Delete.aspx.cs" Inherits="Web.Admin.Delete" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>删除留言</title>
</head>
<body>
    <form id="form1" runat="server">
    <p>确定删除这条留言？</p>
    <asp:Button ID="btnDelete" runat="server" Text="删除" />
    </form>
</body>
</html>
