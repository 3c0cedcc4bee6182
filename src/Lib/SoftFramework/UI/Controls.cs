using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Prisavia.Common.UI
{
    // The console's controls: thin subclasses of the Web Forms controls.
    public class ButtonA : Button { }
    public class LabelA : Label { }
    public class TextBoxA : TextBox { }
    public class DropDownListA : DropDownList { }
    public class ListBoxA : ListBox { }
    public class CheckBoxA : CheckBox { }
    public class RadioButtonA : RadioButton { }
    public class PanelA : Panel { }
    public class SmartGridViewA : GridView { }
    public class TreeViewA : TreeView { }
    public class ImageButtonA : ImageButton { }
    public class LinkButtonA : LinkButton { }

    /// <summary>A date box; Value is the date text, null when empty.</summary>
    public class CustomCalendarA : TextBox
    {
        public string Value { get { return Text == "" ? null : Text; } set { Text = value; } }
    }

    /// <summary>A rich text box; Value is its text.</summary>
    public class FCKeditor : TextBox
    {
        public FCKeditor()
        {
            TextMode = TextBoxMode.MultiLine;
        }

        public string Value { get { return Text; } set { Text = value; } }
    }

    /// <summary>Two file inputs; sets the form to post files.</summary>
    public class MultiUpFileA : WebControl
    {
        public MultiUpFileA() : base(HtmlTextWriterTag.Div) { }

        /// <summary>The text shown before the inputs.</summary>
        public string FileTabText { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            if (Page.Form != null)
                Page.Form.Enctype = "multipart/form-data";
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.WriteEncodedText(FileTabText ?? "");
            for (int i = 0; i < 2; i++)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
                writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "$File" + i);
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
            }
        }
    }
}
