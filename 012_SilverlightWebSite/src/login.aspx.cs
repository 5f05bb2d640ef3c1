/*
 * Signs a student in from this page's own form or from a cross-page post whose source holds
 * hotlogin1 inside homeleftmenu1. StudentAccount.SignIn checks the credentials against a text
 * file. A non-null id is stored in the session with type "0", and the user is redirected to
 * myaccount.aspx, which reads those keys.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RalvaNo.WebApp.Utilities;

public partial class login : System.Web.UI.Page
{
	protected void Page_Load(object sender, System.EventArgs e)
	{
		// A signed-in user skips the form; Response.Redirect ends the response here.
		if (Session["StudentId"] != null) Response.Redirect("myaccount.aspx");
		if (PreviousPage != null)
		{
			var hotlogin1 = PreviousPage.FindControl("homeleftmenu1").FindControl("hotlogin1");
			var UserName = (TextBox)hotlogin1.FindControl("UserName");
			var Password = (TextBox)hotlogin1.FindControl("Password");
			IsLogged(UserName.Text, Password.Text, "0");
		}
		if (!IsPostBack)
		{
		}
	}
	protected void buttonOK_Click(object sender, EventArgs e)
	{
		IsLogged(UserName.Text, Password.Text, "0");
	}
	private void IsLogged(string userName, string password, string studentType)
	{
		string studentId = StudentAccount.SignIn(Server.MapPath("~/App_Data/students.txt"), userName, password, studentType);
		// A null id means sign-in failed, so the page stays and nothing is stored.
		if (studentId == null) return;
		Session["StudentId"] = studentId;
		Session["StudentType"] = studentType;
		Response.Redirect("myaccount.aspx");
	}
}
