<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="Web._Default" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>留言本</title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:Repeater ID="rptGuestBook" runat="server">
                <ItemTemplate>
                    <div class="message">
                        <p><b><%# Server.HtmlEncode((string)Eval("UserName")) %></b> <%# Eval("PostTime") %>
                            <a href='Admin/Reply.aspx?Id=<%# Eval("Id") %>'>回复</a>
                            <a href='Admin/Delete.aspx?Id=<%# Eval("Id") %>'>删除</a></p>
                        <p><%# Server.HtmlEncode((string)Eval("Message")) %></p>
                        <%# (bool)Eval("IsReplied") ? "<p>回复：" + Server.HtmlEncode((string)Eval("Reply")) + "</p>" : "" %>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
            <p>姓名：<asp:TextBox ID="txtUserName" runat="server" /></p>
            <p>留言：<asp:TextBox ID="txtMessage" runat="server" TextMode="MultiLine" /></p>
            <asp:Button ID="btnPost" runat="server" Text="提交" OnClick="btnPost_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
    </form>
</body>
</html>
