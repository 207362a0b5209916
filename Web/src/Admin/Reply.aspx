<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Reply.aspx.cs" Inherits="Web.Admin.Reply" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>回复留言</title>
</head>
<body>
    <form id="form1" runat="server">
    <p>管理员：<asp:Literal ID="labUserName" runat="server" />
        <asp:Button ID="btnSignOut" runat="server" Text="退出" OnClick="btnSignOut_Click" /></p>
    <p>留言：<asp:Literal ID="labMessage" runat="server" /></p>
    <p>回复：<asp:TextBox ID="txtReply" runat="server" TextMode="MultiLine" /></p>
    <asp:Button ID="btnReply" runat="server" Text="回复" OnClick="btnReply_Click" />
    </form>
</body>
</html>
