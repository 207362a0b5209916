<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Delete.aspx.cs" Inherits="Web.Admin.Delete" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>删除留言</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
