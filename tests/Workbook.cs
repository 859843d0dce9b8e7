/*
 * Builds minimal .xlsx packages in memory and posts them to the upload handler as the import pages
 * do. Xlsx writes the content types, the package link to the workbook, a workbook listing each
 * sheet, its relationships and one worksheet part per sheet, all tied together by position as s1,
 * s2 and so on. Upload sends the bytes as multipart form data and waits for the reply text.
 */
using System.IO.Compression;
using System.Security;

namespace FeePayments.Tests;

/// <summary>Writes small .xlsx workbooks for the import pages and uploads them as their scripts do.</summary>
public static class Workbook
{
    // Each sheet: a name and its rows; a cell that reads as a number is written as one, "" is left empty.
    public static byte[] Xlsx(params (string Name, string[][] Rows)[] sheets)
    {
        var ms = new MemoryStream();
        // leaveOpen is true so the stream stays readable after the archive is disposed, which is
        // when the zip directory gets written.
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        {
            void Add(string path, string xml)
            {
                using var w = new StreamWriter(zip.CreateEntry(path).Open());
                w.Write(xml);
            }
            const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main", rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            Add("[Content_Types].xml", "<Types xmlns='http://schemas.openxmlformats.org/package/2006/content-types'><Default Extension='rels' ContentType='application/vnd.openxmlformats-package.relationships+xml'/><Default Extension='xml' ContentType='application/xml'/></Types>");
            Add("_rels/.rels", $"<Relationships xmlns='http://schemas.openxmlformats.org/package/2006/relationships'><Relationship Id='r1' Type='{rel}/officeDocument' Target='xl/workbook.xml'/></Relationships>");
            // Sheet i gets sheetId i+1 and r:id s{i+1}, which the relationships part maps to
            // worksheets/sheet{i+1}.xml.
            Add("xl/workbook.xml", $"<workbook xmlns='{main}' xmlns:r='{rel}'><sheets>"
                + string.Concat(sheets.Select((s, i) => $"<sheet name='{s.Name}' sheetId='{i + 1}' r:id='s{i + 1}'/>")) + "</sheets></workbook>");
            Add("xl/_rels/workbook.xml.rels", "<Relationships xmlns='http://schemas.openxmlformats.org/package/2006/relationships'>"
                + string.Concat(sheets.Select((s, i) => $"<Relationship Id='s{i + 1}' Type='{rel}/worksheet' Target='worksheets/sheet{i + 1}.xml'/>")) + "</Relationships>");
            // References are the column letter 'A'+c and row r+1, so the third cell of the second
            // row is C2. Empty cells are not written at all, and text cells are escaped inline
            // strings.
            for (int i = 0; i < sheets.Length; i++)
                Add($"xl/worksheets/sheet{i + 1}.xml", $"<worksheet xmlns='{main}'><sheetData>" + string.Concat(sheets[i].Rows.Select((row, r) => $"<row r='{r + 1}'>"
                    + string.Concat(row.Select((v, c) => v == "" ? "" : double.TryParse(v, out _) ? $"<c r='{(char)('A' + c)}{r + 1}'><v>{v}</v></c>"
                        : $"<c r='{(char)('A' + c)}{r + 1}' t='inlineStr'><is><t>{SecurityElement.Escape(v)}</t></is></c>")) + "</row>")) + "</sheetData></worksheet>");
        }
        // This runs after the using block so the finished archive is copied.
        return ms.ToArray();
    }

    // Posts the file as the pages' scripts do (form field ImportFile) to AjaxUploadHandler.ashx?<key>.
    public static string Upload(Site site, string key, string fileName, byte[] data)
    {
        var form = new MultipartFormDataContent { { new ByteArrayContent(data), "ImportFile", fileName } };
        // Blocks on both calls and returns the body text without checking the status code.
        return site.Http.PostAsync("Feepayments/AjaxUploadHandler.ashx?" + key, form).Result.Content.ReadAsStringAsync().Result;
    }
}
