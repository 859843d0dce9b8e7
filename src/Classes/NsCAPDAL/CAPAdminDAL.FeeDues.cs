using System;
using System.Data;
using System.Text;

namespace NsCAPDAL
{
    // FeeDues: a class's students with the fees their course charges in a year of study, and the dues
    // (fee commitments) entered for that year; the GSM modem's settings (FeeDues and FeeDefaultersNew).
    public partial class CAPAdminDAL
    {
        // Three tables: the course's fees for the year, the students of the class and section, their dues of the year.
        public DataSet GetPreviousFeeDues(int courseId, int branchId, int semesterId, int sectionId, int yearId)
        {
            const string students = " from tblStudents st where st.CourseId=@p0 and st.BranchId=@p1 and st.SemesterId=@p2 and st.SectionId=@p3";
            return GetDataSet("select cf.FeeTypeId, cf.Amount, cf.AdmissionType, cf.EntryType, r.RevenueName from tblCourseFees cf"
                + " join tblFeeTypes f on f.FeeTypeId=cf.FeeTypeId join tblRevenueHeads r on r.RevenueId=f.RevenueId"
                + " where cf.CourseId=@p0 and cf.YearId=@p4 order by cf.FeeTypeId, cf.AdmissionType;"
                + "select st.StudentId, st.RollNo, st.StudentName, st.AdmissionType as SeatType" + students + " order by st.RollNo;"
                + "select sf.StudentId, sf.FeeTypeId, sf.SlNo, sf.Amount from tblStudentFees sf where sf.YearId=@p4"
                + " and sf.StudentId in (select st.StudentId" + students + ")",
                courseId, branchId, semesterId, sectionId, yearId);
        }

        // Saves each student's due for a fee in the year (the arrays run in parallel): a new commitment, or the amount of the one there.
        public string SavePreviousDues(int[] studentIds, int dueYear, int[] feeTypeIds, string[] amounts)
        {
            StringBuilder sql = new StringBuilder();
            object[] values = new object[studentIds.Length * 4];
            for (int i = 0; i < studentIds.Length; i++)
            {
                sql.Append("insert into tblStudentFees (StudentId, YearId, FeeTypeId, Amount) values (@p" + (4 * i) + ", @p" + (4 * i + 1)
                    + ", @p" + (4 * i + 2) + ", @p" + (4 * i + 3) + ") on conflict (StudentId, YearId, FeeTypeId) do update set Amount=excluded.Amount;");
                values[4 * i] = studentIds[i];
                values[4 * i + 1] = (short)dueYear;
                values[4 * i + 2] = feeTypeIds[i];
                values[4 * i + 3] = decimal.Parse(amounts[i]);
            }
            if (studentIds.Length > 0)
                ExecuteNonQuery(sql.ToString(), values);
            return "Dues saved";
        }

        // The modem's serial port number, baud rate and timeout.
        public int[] GetModemData()
        {
            DataRow dr = GetDataSet("select PortNo, BaudRate, TimeOut from tblModemSettings").Tables[0].Rows[0];
            return new int[] { (int)dr["PortNo"], (int)dr["BaudRate"], (int)dr["TimeOut"] };
        }
    }
}
