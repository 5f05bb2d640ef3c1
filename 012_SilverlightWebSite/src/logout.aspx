<%@ Page Language="C#" AutoEventWireup="true" CodeFile="logout.aspx.cs" Inherits="logout" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Signed out</title>
</head>
<body>
    <p>You are signed out. <a href="login.aspx">Sign in</a></p>
</body>
</html>
