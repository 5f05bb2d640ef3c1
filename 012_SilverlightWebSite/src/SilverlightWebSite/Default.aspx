<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="SilverlightWebSite.index" %>
<%@ Register TagPrefix="uc" TagName="homeleftmenu" Src="~/homeleftmenu.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>GARSABEX Informatics Solutions</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:homeleftmenu ID="homeleftmenu1" runat="server" />
        <asp:Silverlight ID="GarsabexSilverlight" runat="server" Source="~/ClientBin/PrisaZo.xap" Width="480px" Height="400px" />
        <div>
            <asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="~/images/thumb1.jpg" OnClick="ImageButton1_Click" />
            <asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="~/images/thumb2.jpg" OnClick="ImageButton2_Click" />
            <asp:ImageButton ID="ImageButton3" runat="server" ImageUrl="~/images/thumb3.jpg" OnClick="ImageButton3_Click" />
            <asp:ImageButton ID="ImageButton4" runat="server" ImageUrl="~/images/thumb4.jpg" OnClick="ImageButton4_Click" />
            <asp:ImageButton ID="ImageButton5" runat="server" ImageUrl="~/images/thumb5.jpg" OnClick="ImageButton5_Click" />
            <asp:ImageButton ID="ImageButton6" runat="server" ImageUrl="~/images/thumb6.jpg" OnClick="ImageButton6_Click" />
            <asp:ImageButton ID="ImageButton7" runat="server" ImageUrl="~/images/thumb7.jpg" OnClick="ImageButton7_Click" />
            <asp:ImageButton ID="ImageButton8" runat="server" ImageUrl="~/images/thumb8.jpg" OnClick="ImageButton8_Click" />
            <asp:ImageButton ID="ImageButton10" runat="server" ImageUrl="~/images/thumb10.jpg" OnClick="ImageButton10_Click" />
            <asp:ImageButton ID="ImageButton11" runat="server" ImageUrl="~/images/thumb11.jpg" OnClick="ImageButton11_Click" />
            <asp:ImageButton ID="ImageButton12" runat="server" ImageUrl="~/images/thumb12.jpg" OnClick="ImageButton12_Click" />
        </div>
    </form>
</body>
</html>
