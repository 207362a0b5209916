<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SignIn.aspx.cs" Inherits="Web.SignIn" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>管理员登录</title>
</head>
<body>
    <form id="form1" runat="server">
    <p>用户名：<asp:TextBox ID="txtUserName" runat="server" /></p>
    <p>密码：<asp:TextBox ID="txtPwd" runat="server" TextMode="Password" /></p>
    <p><asp:Literal ID="labTips" runat="server" /></p>
    <asp:Button ID="btnSignIn" runat="server" Text="登录" OnClick="btnSignIn_Click" />
    </form>
</body>
</html>
