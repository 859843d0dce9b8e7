using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using ExcelDataReader;

/// <summary>
/// Saves the workbook the import pages post (form field ImportFile) in TempPhotos as AN_ (?AppNo), FR_ (?FR) or
/// VD_ (?VD) + session id + extension, where their page methods read it. It answers with the sheet choice
/// (_ddlsheet and a button calling ImportFromFile()), for ?VD with the saved file's name; a file that can't
/// be read as a workbook is sent on to fileinuse.aspx.
/// </summary>
public class AjaxUploadHandler : IHttpHandler, IRequiresSessionState
{
    public bool IsReusable { get { return false; } }

    public void ProcessRequest(HttpContext context)
    {
        string key = context.Request.QueryString.ToString();
        string fileName = (key == "AppNo" ? "AN_" : key + "_") + context.Session.SessionID;
        StringBuilder html = new StringBuilder("<select id='_ddlsheet'><option value=''>-Select Sheet-</option>");
        try
        {
            HttpPostedFile file = context.Request.Files["ImportFile"];
            fileName += Path.GetExtension(file.FileName).ToLower();
            string path = context.Server.MapPath("../TempPhotos/" + fileName);
            file.SaveAs(path);
            using (FileStream stream = File.OpenRead(path))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    html.Append("<option value=\"" + HttpUtility.HtmlAttributeEncode(reader.Name) + "\">" + HttpUtility.HtmlEncode(reader.Name) + "</option>");
                }
                while (reader.NextResult());
            }
        }
        catch (Exception)
        {
            context.Response.Redirect("fileinuse.aspx", false);
            return;
        }
        html.Append("</select>&nbsp;<input type='button' value='Import' class='buttonStyle' onclick='ImportFromFile()'/>");
        context.Response.Write(key == "VD" ? fileName : html.ToString());
    }
}
