/*
 * Clears and abandons the session, first sending visitors without one to the login page.
 */
using System.Web.UI;

public partial class logout : System.Web.UI.Page
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (Session["StudentId"] == null) Response.Redirect("login.aspx");
        Session.RemoveAll();
        Session.Abandon();
    }
}
