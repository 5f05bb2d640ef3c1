<%@ Page Language="C#" AutoEventWireup="true" CodeFile="myaccount.aspx.cs" Inherits="myaccount" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>My account</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>My account</h1>
        <a href="logout.aspx">Sign out</a>
    </form>
</body>
</html>
