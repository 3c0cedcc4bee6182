/*
 * Lists the DLLs beside the executing web assembly whose names contain "Prisavia" or "WebView",
 * shows them in a searchable, paged grid, and builds a combined version label. GetDll scans the
 * folder once on first load and stores the table in ViewState. BindData runs on load, search and
 * paging; it reads the table back and filters it by name, so GetDll must run first.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Prisavia.Utilities;
using Prisavia.Common.UI;

namespace WebView.permission
{
    public class DllVersion : PageBase
    {
        protected HtmlHead Head1;
        protected HtmlLink css;
        protected HtmlForm form1;
        protected TextBoxA txbName;
        protected ButtonA btnView;
        protected LabelA lblVersion;
        protected SmartGridViewA sgvDll;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetDll();
                BindData();
            }
        }

        private void GetDll()
        {
            try
            {
                int versionSum = 0;
                string webVersion ="";
                string fileType = "*.dll";
                // CodeBase is a URI, so it is converted to a local path before the directory is
                // taken.
                string path = Assembly.GetExecutingAssembly().CodeBase;
                string folder = Path.GetDirectoryName(new Uri(path).LocalPath);
                string[] filePath = Directory.GetFiles(folder, fileType);
                DataTable dataTable = new DataTable();
                DataColumn column1 = new DataColumn("Name", typeof(string));
                DataColumn column2 = new DataColumn("Version", typeof(string));
                dataTable.Columns.Add(column1);
                dataTable.Columns.Add(column2);
                for (int i = 0; i < filePath.Length; i++)
                {
                    string name = Path.GetFileName(filePath[i]);
                    FileVersionInfo ver = FileVersionInfo.GetVersionInfo(filePath[i]);
                    string version = ver.FileVersion ?? "";
                    // Only matching files are listed and summed, and the match is case-sensitive.
                    if (name.IndexOf("Prisavia") >= 0 || name.IndexOf("WebView") >= 0)
                    {
                        string[] strVersion = version.Split(new Char[] { '.' });
                        for (int j = 0; j < strVersion.Length; j++)
                        {
                            int part = 0;
                            // A version part that fails to parse adds 0.
                            int.TryParse(strVersion[j], out part);
                            versionSum = versionSum + part;
                        }
                        dataTable.Rows.Add(
                            name,  
                            version
                            );
                        // If several WebView files match, the last one scanned supplies the
                        // version.
                        if (name.IndexOf("WebView") >= 0 && version != "")
                        {
                            webVersion = version;
                        }
                    }
                }
                
                
                ViewState["dt"] =dataTable ;
                lblVersion.Text = webVersion.Substring(0,webVersion.LastIndexOf(".")) +  "." + versionSum .ToString ();
            }
            catch (Exception)
            {
            }

        }


        private void BindData()
        {
            DataTable _dataTable ;
           
            _dataTable = (DataTable)ViewState["dt"];
            string _name = "";

            if (txbName.Text.Trim() != "")
                _name = txbName.Text.Trim().ToLower() ;
            if (_name != "")
            {
                // Matches file names by case-insensitive substring.
                var rows = _dataTable.AsEnumerable().Where(item => item.Field<string>("Name").ToLower().Contains(_name));
                // CopyToDataTable throws on an empty sequence, so when nothing matches the grid
                // gets an empty clone with the same columns.
                _dataTable = rows.Any() ? rows.CopyToDataTable() : _dataTable.Clone();
            }

            sgvDll.DataSource = _dataTable ;
            sgvDll.DataBind();
        }

        protected void btnView_Click(object sender, EventArgs e)
        {
            BindData();
        }

        protected void sgvDll_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            sgvDll.PageIndex = e.NewPageIndex;
            BindData();
        }
    }
}
