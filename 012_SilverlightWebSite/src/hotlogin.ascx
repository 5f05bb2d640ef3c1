<%@ Control Language="C#" %>
<asp:TextBox ID="UserName" runat="server" />
<asp:TextBox ID="Password" runat="server" TextMode="Password" />
<asp:Button ID="buttonSignIn" runat="server" Text="Sign in" PostBackUrl="~/login.aspx" />
