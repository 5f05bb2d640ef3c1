namespace SilverlightWebSite
{
	public partial class index
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.ScriptManager ScriptManager1;
		protected System.Web.UI.UserControl top1;
		protected System.Web.UI.UserControl menuhome1;
		protected System.Web.UI.WebControls.Label labelGarsabexSlideShow;
		protected System.Web.UI.SilverlightControls.Silverlight GarsabexSilverlight;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.ImageButton ImageButton3;
		protected System.Web.UI.WebControls.ImageButton ImageButton4;
		protected System.Web.UI.WebControls.ImageButton ImageButton6;
		protected System.Web.UI.WebControls.ImageButton ImageButton5;
		protected System.Web.UI.WebControls.ImageButton ImageButton7;
		protected System.Web.UI.WebControls.ImageButton ImageButton8;
		protected System.Web.UI.WebControls.ImageButton ImageButton9;
		protected System.Web.UI.WebControls.ImageButton ImageButton10;
		protected System.Web.UI.WebControls.ImageButton ImageButton11;
		protected System.Web.UI.WebControls.ImageButton ImageButton12;
		protected System.Web.UI.UserControl homerighttmenu1;
		protected System.Web.UI.WebControls.Literal literalPoolHeader;
		protected System.Web.UI.WebControls.Literal literalError;
		protected System.Web.UI.UserControl menubottom1;
		protected System.Web.UI.WebControls.Literal literalJavaScript;
	}
}
