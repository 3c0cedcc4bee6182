using System.Web.UI;
using System.Web.UI.Adapters;
using System.Web.UI.WebControls;

using SE=Prisavia.Common.UI;

namespace Prisavia.Hsp.SpecialHealthService.UI
{
    /// <summary>
    /// Summary description for CustomFormRerwiterControlAdapter
    /// Used to fix form action property issue with url rewriting
    /// </summary>
    public class CustomFormRewriterControlAdapter : ControlAdapter
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // Wraps the writer so the form's attributes pass through the WriteAttribute override
            // below.
            base.Render(new CustomRewriteFormHtmlTextWriter(writer));
        }
    }

    /// <summary>
    /// Summary description for CustomRewriteFormHtmlTextWriter
    /// Used to fix form action property issue with url rewriting
    /// </summary>
    public class CustomRewriteFormHtmlTextWriter : HtmlTextWriter
    {
        #region Constructors

        public CustomRewriteFormHtmlTextWriter(HtmlTextWriter writer)
            : base(writer)
        {
            // Output goes straight to the underlying TextWriter rather than through the outer
            // HtmlTextWriter.
            InnerWriter = writer.InnerWriter;
        }

        public CustomRewriteFormHtmlTextWriter(System.IO.TextWriter writer)
            : base(writer)
        {
            InnerWriter = writer;
        }

        #endregion

        #region HtmlTextWriter overrides

        public override void WriteAttribute(string name, string value, bool fEncode)
        {
            if (name == "action")
            {
                System.Web.HttpContext context = System.Web.HttpContext.Current;
                // Only the first "action" attribute in a request is replaced. The flag lives in
                // HttpContext.Items for that request only, so any later form or "action" attribute
                // is written unchanged.
                if (context.Items["ActionAlreadyWritten"] == null)
                {
                    // RawUrl is the URL the client asked for, so the form posts back to that
                    // address and not to the path it was rewritten to.
                    value = context.Request.RawUrl;
                    context.Items["ActionAlreadyWritten"] = true;
                }
            }

            base.WriteAttribute(name, value, fEncode);
        }

        #endregion
    }
}
