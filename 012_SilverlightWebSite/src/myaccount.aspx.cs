/*
 * Guards the student account page. A missing StudentId redirects to login.aspx, and a StudentType
 * other than "0" redirects to ouraccount.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RalvaNo.WebApp.Utilities;
using System.Data.SqlClient;

public partial class myaccount : System.Web.UI.Page
{
	protected void Page_Load(object sender, System.EventArgs e)
	{
		if (Session["StudentId"] == null) Response.Redirect("login.aspx");
		if (Convert.ToString(Session["StudentType"]) != "0") Response.Redirect("ouraccount.aspx");
		if (!IsPostBack)
		{
		}
	}
}
