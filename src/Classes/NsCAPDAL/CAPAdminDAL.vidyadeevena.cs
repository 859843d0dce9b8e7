using System;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // Stores the Vidya Deevena amounts released (RNo) to students, named by their scholarship application number
        // (AppNo), for an academic year and quarter against a revenue head, released on a date (yyyy-MM-dd); a student's
        // amount imported again for the same year, quarter and head replaces the earlier one. All or nothing.
        public string ImportVidyaDeevenaAmount(int academicyear, int quarterno, int revenueid, short userId, string releasedon, DataTable dtStData)
        {
            return InTransaction(delegate (NpgsqlConnection con)
            {
                foreach (DataRow dr in dtStData.Rows)
                {
                    NpgsqlCommand cmd = Command(con, "insert into tblVidyaDeevena (AcademicYear, QuarterNo, StudentId, RevenueId, Amount, ReleasedOn, UserId)"
                        + " select @p0, @p1, StudentId, @p2, @p3, @p4::date, @p5 from tblStudents where ApplicationNo=@p6"
                        + " on conflict (AcademicYear, QuarterNo, StudentId, RevenueId) do update set Amount=excluded.Amount,"
                        + " ReleasedOn=excluded.ReleasedOn, UserId=excluded.UserId",
                        new object[] { academicyear, (short)quarterno, (short)revenueid, dr["RNo"], releasedon, userId, dr["AppNo"] });
                    if (cmd.ExecuteNonQuery() == 0)
                        return "No student with studentid " + dr["AppNo"];
                }
                return "";
            });
        }
    }
}
