/*
 * Imports an Excel sheet of Vidya Deevena released amounts through an Ajax call and hands it to
 * the data layer. The page registers itself for Ajax on load, so ImportVDAmount can be called from
 * client script. The method reads the named file from the TempPhotos folder and builds a table of
 * student ids and amounts. It passes that table, with the session user and the converted release
 * date, to the DAL. It returns a message string: the DAL result, a validation message, or an error
 * text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using ExcelOleDb;
using System.IO;

public partial class Feepayments_vidyadeevena : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Feepayments_vidyadeevena));
    }

    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string ImportVDAmount(int academicyear, int quarterno, int revenueid, string filename, string releasedon)
    {
        string retVal = "";
        string AppNo = "";
        int RowCount = 1;
        try
        {
            string baseFolder = Path.GetFullPath(System.Web.HttpContext.Current.Server.MapPath("..//TempPhotos//"));
            // The trailing separator makes the prefix test below match only paths inside the
            // folder, not a sibling folder whose name merely starts the same.
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFolder += Path.DirectorySeparatorChar;
            }
            // GetFullPath resolves any ".." in the supplied name before the prefix check; a name
            // resolving outside the folder, or a missing file, returns an empty string.
            filename = Path.GetFullPath(Path.Combine(baseFolder, filename ?? ""));
            if (filename.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase) && File.Exists(filename))
            {
                DataTable dtExcelData = new DataTable();
                OleDbConnectionStringBuilder connBuilder = new OleDbConnectionStringBuilder();
                connBuilder.Provider = "Microsoft.Jet.OLEDB.4.0";
                connBuilder.DataSource = filename;
                // HDR=YES takes the first row as column names (studentid, releasedamount), so
                // RowCount counts data rows only; IMEX=1 reads mixed columns as text.
                connBuilder["Extended Properties"] = "Excel 8.0;HDR=YES;ImportMixedTypes=Text;imex=1";
                using (OleDbConnection conn = new OleDbConnection(connBuilder.ConnectionString))
                {
                    conn.Open();
                    OleDbDataAdapter adapter = new OleDbDataAdapter("select * from [vd$]", conn);
                    adapter.Fill(dtExcelData);
                }
                if (dtExcelData.Rows.Count > 0)
                {

                    
                    DataTable dtStData = new DataTable();
                    dtStData.Columns.Add("RNo", typeof(double));
                    dtStData.Columns.Add("AppNo", typeof(string));

                    foreach (DataRow dr in dtExcelData.Rows)
                    {
                        // Asterisks are stripped from the id. A blank id stops the loop and
                        // nothing is saved; a blank id in the third data row returns "No studentid
                        // in row:3".
                        AppNo = dr["studentid"].ToString().Replace("*","").Trim();
                        if (AppNo != "")
                        {
                            
                            DataRow dtrow = dtStData.NewRow();
                            // The text is converted on assignment to the double column; a
                            // non-numeric amount throws, and the catch reports that row and id.
                            dtrow["RNo"] = dr["releasedamount"].ToString().Trim();
                            dtrow["AppNo"] = AppNo;
                            dtStData.Rows.Add(dtrow);
                        }
                        else
                        {
                            retVal = "No studentid in row:" + RowCount.ToString();
                            break;
                        }
                        RowCount++;
                    }
                    if (retVal == "")
                    {
                        releasedon = General.DateConversion(releasedon);
                        NsCAPDAL.CAPAdminDAL objDal = new NsCAPDAL.CAPAdminDAL();
                        retVal = objDal.ImportVidyaDeevenaAmount(academicyear, quarterno, revenueid, Convert.ToInt16(Session["UserId"]), releasedon, dtStData);
                    }
                    
                }
                else
                {
                    retVal = "No data in excel sheet";
                }
            }

        }
        catch (Exception ex)
        {
            // RowCount and AppNo hold the last row read, so an exception from the DAL call reports
            // the final row rather than a failing one.
            retVal = ex.Message + "(Row.No:" + RowCount + ", AppNo:" + AppNo + ")";
        }

        return retVal;
    }

}
