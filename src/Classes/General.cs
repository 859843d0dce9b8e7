using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;

/// <summary>
/// Helpers that pages across the program share.
/// </summary>
public partial class General
{
    public const string CollegeName = "Northbridge Institute of Technology";
    public const string CollegeAddress = "Station Road, Northbridge";

    // Indian digit grouping: 12,34,567.00
    static readonly NumberFormatInfo IndianNumbers = new NumberFormatInfo { NumberGroupSizes = new int[] { 3, 2 } };

    // India keeps one offset all year: UTC+05:30.
    public static DateTime ConvertUTCTimeToIndianTime()
    {
        return DateTime.UtcNow.AddMinutes(330);
    }

    // The pages' dd/MM/yyyy as yyyy-MM-dd, which DateTime.Parse and the database take in every culture.
    public static string DateConversion(string date)
    {
        string[] parts = date.Trim().Split('/', '-', '.', ' ');
        if (parts.Length < 3)
            return date;
        return parts[2] + "-" + parts[1].PadLeft(2, '0') + "-" + parts[0].PadLeft(2, '0');
    }

    public static string IndianDateFormat(DateTime date)
    {
        return date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
    }

    public static string IndianCultureAmount(object amount)
    {
        return IndianCultureAmount(amount == DBNull.Value ? 0 : Convert.ToDouble(amount));
    }

    public static string IndianCultureAmount(double amount)
    {
        return IndianCultureAmount(amount, false);
    }

    // withSymbol puts the rupee abbreviation before the amount.
    public static string IndianCultureAmount(double amount, bool withSymbol)
    {
        return (withSymbol ? "Rs." : "") + amount.ToString("N2", IndianNumbers);
    }

    // The heading of a report: the college name over the title (callers encode the title).
    public static string ReportHead(string title)
    {
        return "<table width='100%'><tr><td align='center' class='reportMainHeading'>" + CollegeName + "</td></tr>"
            + "<tr><td align='center' class='reportHeading2'>" + title + "</td></tr></table>";
    }

    // Print and export buttons of the report element with the given id.
    public static string AppendUtilityButtons(string reportId)
    {
        return UtilityButtons(reportId, true, "");
    }

    // Print and export buttons of the report in tblReport (enabled when printing is allowed),
    // and a Cancel button running cancelScript when there is one.
    public static string AppendUtilityButtons(bool allowPrint, string cancelScript)
    {
        return UtilityButtons("tblReport", allowPrint, cancelScript);
    }

    static string UtilityButtons(string reportId, bool allowPrint, string cancelScript)
    {
        string disabled = allowPrint ? "" : " disabled='disabled'";
        StringBuilder sb = new StringBuilder("<div class='utilityButtons'>");
        sb.Append("<input type='button' class='buttonStyle' value='Print' onclick=\"PrintReport('" + reportId + "')\"" + disabled + "/>&nbsp;");
        sb.Append("<input type='button' class='buttonStyle' value='Export to Excel' onclick=\"ExportToExcel('" + reportId + "')\"" + disabled + "/>");
        if (cancelScript != "")
            sb.Append("&nbsp;<input type='button' class='buttonStyle' value='Cancel' onclick=\"" + cancelScript + "\"/>");
        return sb.Append("</div>").ToString();
    }

    public static string ConvertIntegerToRoman(int number)
    {
        int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < values.Length; i++)
            for (; number >= values[i]; number -= values[i])
                sb.Append(numerals[i]);
        return sb.ToString();
    }

    // A select of the seat types (0: all) that runs onChange when another is chosen.
    public static string FillSeatTypesDropDown(string onChange)
    {
        DataTable dt = new NsCAPDAL.CAPAdminDAL().GetSeatTypes();
        StringBuilder sb = new StringBuilder("<select id='ddlSeatType' onchange=\"" + onChange + "\"><option value='0'>-All-</option>");
        foreach (DataRow dr in dt.Rows)
            sb.Append("<option value='" + dr["SeatTypeId"] + "'>" + HttpUtility.HtmlEncode(dr["SeatType"].ToString()) + "</option>");
        return sb.Append("</select>").ToString();
    }

    // The roll number as a link that opens the student's fee card (showFeeCard in JS/General.js).
    public static string AppendFeeCardLink(string rollNo)
    {
        return "<span class='spanLink' onclick=\"showFeeCard('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(rollNo)) + "')\">"
            + HttpUtility.HtmlEncode(rollNo) + "</span>";
    }
}
