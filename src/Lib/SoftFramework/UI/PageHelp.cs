/*
 * Sends client script with the page through ClientScriptManager: alerts and other startup scripts,
 * a floating iframe dialog, and an on-screen keyboard that types into a text box. The dialog and
 * keyboard functions are registered once per page as script blocks. The Show methods then emit
 * startup calls to those functions, so the block must be on the page before the call runs.
 */
using System.Web;
using System.Web.UI;

namespace Prisavia.Common.UI
{
    /// <summary>Client scripts of the pages: messages, the floating dialog and the on-screen keyboard.</summary>
    public static class PageHelp
    {
        public enum MessageControlType
        {
            None, Alert, Error, Success, Label, Custom, Common, Hrefresh, Box, Client, BODY
        }

        /// <summary>
        /// ShowFloatDiv removes any open dialog first, so only one exists at a time; it centres the
        /// dialog with a negative margin of half the width and leaves 24 pixels for the close bar.
        /// Example: 600 by 400 gives margin-left -300px and a 376px iframe. update clicks ButtonA1
        /// when the page has one, else posts the page back.
        /// </summary>
        private const string DialogScript = @"
function ShowFloatDiv(url, width, height) {
  CloseFloatDiv();
  var div = document.createElement('div');
  div.id = 'FloatDiv';
  div.style.cssText = 'position:fixed;left:50%;top:40px;z-index:1000;background:#fff;border:1px solid #678;' +
    'width:' + width + 'px;height:' + height + 'px;margin-left:-' + Math.round(width / 2) + 'px';
  div.innerHTML = '<div style=""text-align:right;background:#dde""><a href=""javascript:CloseFloatDiv();"">关闭</a></div>' +
    '<iframe id=""FloatFrame"" name=""FloatFrame"" frameborder=""0"" style=""width:100%;height:' + (height - 24) + 'px""></iframe>';
  document.body.appendChild(div);
  document.getElementById('FloatFrame').src = url;
}
function CloseFloatDiv() {
  var div = document.getElementById('FloatDiv');
  if (div) div.parentNode.removeChild(div);
}
function update() {
  var button = document.getElementById('ButtonA1');
  if (button) button.click(); else __doPostBack('', '');
}";

        /// <summary>
        /// Each click looks the box up by id again; the arrow key removes the last character, the
        /// close key removes the keyboard, and every other key appends its own label.
        /// </summary>
        private const string KeyboardScript = @"
function ShowKeyboard(id) {
  var old = document.getElementById('Keyboard');
  if (old) old.parentNode.removeChild(old);
  var div = document.createElement('div');
  div.id = 'Keyboard';
  div.style.cssText = 'position:fixed;left:20px;bottom:20px;z-index:1001;background:#eee;border:1px solid #888;padding:4px';
  var keys = '1234567890QWERTYUIOPASDFGHJKLZXCVBNM'.split('').concat(['←', '关闭']);
  for (var i = 0; i < keys.length; i++) {
    var b = document.createElement('input');
    b.type = 'button'; b.value = keys[i]; b.className = 'key';
    b.onclick = function () {
      var box = document.getElementById(id);
      if (this.value == '关闭') div.parentNode.removeChild(div);
      else if (this.value == '←') box.value = box.value.substring(0, box.value.length - 1);
      else box.value += this.value;
    };
    div.appendChild(b);
  }
  document.body.appendChild(div);
}";

        private static string Quote(string text)
        {
            // Escapes the text and wraps it in double quotes, so a quote or line break in a
            // message stays inside one JavaScript string literal.
            return HttpUtility.JavaScriptStringEncode(text, true);
        }

        /// <summary>Shows a message in an alert.</summary>
        public static void ShowMessage(Page page, MessageControlType type, string message)
        {
            ResponseScript(page, type, "alert(" + Quote(message) + ");");
        }

        /// <summary>Runs a script when the page has loaded.</summary>
        public static void ResponseScript(Page page, MessageControlType type, string script)
        {
            // Keyed by the script's hash code, so the same script text registered twice on one
            // page runs once; script tags are added here.
            page.ClientScript.RegisterStartupScript(typeof(PageHelp), "script" + script.GetHashCode(), script, true);
        }

        /// <summary>Puts the floating dialog on the page: ShowFloatDiv, CloseFloatDiv and update.</summary>
        public static void SetDialogDiv(Page page)
        {
            // The returned reference is discarded; asking for it makes the page emit __doPostBack,
            // which update in the dialog script calls.
            page.ClientScript.GetPostBackEventReference(page, "");
            page.ClientScript.RegisterClientScriptBlock(typeof(PageHelp), "FloatDiv", DialogScript, true);
        }

        /// <summary>Opens the url in the floating dialog.</summary>
        public static void ShowDialogDiv(Page page, MessageControlType type, string url, int width, int height, bool modal)
        {
            // Registers the dialog functions first, so the startup call has ShowFloatDiv to call.
            SetDialogDiv(page);
            ResponseScript(page, type, "ShowFloatDiv(" + Quote(url) + ", " + width + ", " + height + ");");
        }

        public static void ShowDialogDiv(Page page, MessageControlType type, string url, int width, int height)
        {
            ShowDialogDiv(page, type, url, width, height, true);
        }

        /// <summary>Puts the on-screen keyboard on the page.</summary>
        public static void SetKeyboard(Page page)
        {
            page.ClientScript.RegisterClientScriptBlock(typeof(PageHelp), "Keyboard", KeyboardScript, true);
        }

        /// <summary>The script that opens the on-screen keyboard for a box.</summary>
        public static string ShowKeyboardScript(Control control)
        {
            // Needs SetKeyboard on the same page; the trailing return false keeps a clicked button
            // from posting back.
            return "ShowKeyboard('" + control.ClientID + "'); return false;";
        }

        /// <summary>The unit code as stored: the code given, trimmed.</summary>
        public static string HosCodeChange(this string hosCode)
        {
            // Null stays null; otherwise leading and trailing white space is removed.
            return hosCode == null ? null : hosCode.Trim();
        }
    }
}
