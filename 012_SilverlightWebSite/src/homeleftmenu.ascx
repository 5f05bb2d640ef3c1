<%@ Control Language="C#" %>
<%@ Register TagPrefix="uc" TagName="hotlogin" Src="~/hotlogin.ascx" %>
<uc:hotlogin ID="hotlogin1" runat="server" />
