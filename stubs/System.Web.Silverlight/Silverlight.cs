// Stand-in for the System.Web.Silverlight server control: renders the Silverlight plug-in's <object> tag
// with the members the site uses, kept in view state so a postback keeps them.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace System.Web.UI.SilverlightControls
{
    public class Silverlight : WebControl
    {
        public Silverlight() : base(HtmlTextWriterTag.Object) { }

        /// <summary>The key=value,key=value list the plug-in hands the App's Startup as InitParams.</summary>
        public string InitParameters
        {
            get { return (string)ViewState["InitParameters"] ?? ""; }
            set { ViewState["InitParameters"] = value; }
        }

        /// <summary>The address of the .xap package.</summary>
        public string Source
        {
            get { return (string)ViewState["Source"] ?? ""; }
            set { ViewState["Source"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute("data", "data:application/x-silverlight-2,");
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "application/x-silverlight-2");
            if (!Width.IsEmpty) writer.AddAttribute(HtmlTextWriterAttribute.Width, Width.ToString());
            if (!Height.IsEmpty) writer.AddAttribute(HtmlTextWriterAttribute.Height, Height.ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            RenderParam(writer, "source", ResolveUrl(Source));
            RenderParam(writer, "initParams", InitParameters);
        }

        static void RenderParam(HtmlTextWriter writer, string name, string value)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, name);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, value);
            writer.RenderBeginTag(HtmlTextWriterTag.Param);
            writer.RenderEndTag();
        }
    }
}
