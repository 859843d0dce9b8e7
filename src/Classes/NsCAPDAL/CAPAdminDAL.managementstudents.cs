using System;
using System.Data;

namespace NsCAPDAL
{
    // The tuition fee committed by each student of an admission type (management quota) in a class (managementstudents).
    public partial class CAPAdminDAL
    {
        const string TuitionFee = "(select FeeTypeId from tblFeeTypes where FeeName ilike 'tuition%' and ParentId is null order by FeeTypeId limit 1)";

        // Table 0: the tuition fee and the amount the course sets for those students in the class's year; table 1: the students and their committed tuition.
        public DataSet GetManagementStudents(int courseId, int branchId, int semesterId, ref string message, char admissionType)
        {
            string where = " where st.CourseId=@p0 and (@p1=0 or st.BranchId=@p1) and st.SemesterId=@p2 and st.AdmissionType=@p3";
            DataSet ds = GetDataSet("select cf.FeeTypeId, cf.Amount as ActualAmount from tblCourseFees cf join tblSemesters s on s.CourseId=cf.CourseId"
                + " and s.YearId=cf.YearId where cf.CourseId=@p0 and s.SemesterId=@p2 and cf.AdmissionType in (@p3, 'A') and cf.FeeTypeId=" + TuitionFee
                + " order by cf.AdmissionType<>@p3 limit 1;"
                + " select st.StudentId, st.RollNo, st.StudentName, sf.Amount as CommitAmount from tblStudents st left join tblStudentFees sf"
                + " on sf.StudentId=st.StudentId and sf.YearId=st.YearId and sf.FeeTypeId=" + TuitionFee
                + where + " order by st.RollNo", courseId, branchId, semesterId, admissionType.ToString());
            if (ds.Tables[0].Rows.Count == 0)
                message = "Tuition fee not set for the course";
            return ds;
        }

        // Sets the fee of each student in strIds to the amount in the same place of strAmounts (each item ends with ',')
        // for the student's year, keeping the fee's first amount as its actual amount.
        public string SaveManagementStudentsTutionFee(string strIds, string strAmounts, int feeTypeId)
        {
            char[] sep = { ',' };
            try
            {
                ExecuteNonQuery("insert into tblStudentFees (StudentId, YearId, FeeTypeId, Amount, ActualAmount)"
                    + " select st.StudentId, st.YearId, @p2, t.amt, t.amt from unnest(@p0, @p1) t(id, amt) join tblStudents st on st.StudentId=t.id"
                    + " on conflict (StudentId, YearId, FeeTypeId) do update set ActualAmount=coalesce(tblStudentFees.ActualAmount, tblStudentFees.Amount),"
                    + " Amount=excluded.Amount",
                    Array.ConvertAll(strIds.Split(sep, StringSplitOptions.RemoveEmptyEntries), int.Parse),
                    Array.ConvertAll(strAmounts.Split(sep, StringSplitOptions.RemoveEmptyEntries), decimal.Parse), feeTypeId);
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
