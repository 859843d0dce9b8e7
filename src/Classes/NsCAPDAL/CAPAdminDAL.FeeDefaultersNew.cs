using System;
using System.Data;

namespace NsCAPDAL
{
    // FeeDefaultersNew: students' balances of the fees whose due date (or the permission date after it) has passed.
    public partial class CAPAdminDAL
    {
        // Seat type 'A' and fee type 0 take all.
        public DataSet GetFeeDefaultersNew(int courseId, int branchId, int semesterId, int sectionId, char seatType, int feeTypeId)
        {
            return GetFeeDefaulters(" and st.CourseId=@p1 and st.BranchId=@p2 and st.SemesterId=@p3 and st.SectionId=@p4"
                + " and (@p5='A' or st.AdmissionType=@p5) and (@p6=0 or b.FeeTypeId=@p6)",
                courseId, branchId, semesterId, sectionId, seatType.ToString(), feeTypeId);
        }

        public DataSet GetAllFeeDefaulters()
        {
            return GetFeeDefaulters("");
        }

        // Three tables: the fees of the students chosen, each defaulter's balance by fee with the parent's phone, the fees owed.
        DataSet GetFeeDefaulters(string filter, params object[] values)
        {
            string from = " from (" + StudentFeesSql + ") b join tblStudents st on st.StudentId=b.StudentId where true" + filter;
            string due = " and b.BalanceAmount > 0 and greatest(b.DueDate, b.PermissionDate) < @p0";
            object[] args = new object[values.Length + 1];
            args[0] = General.ConvertUTCTimeToIndianTime().Date;
            values.CopyTo(args, 1);
            return GetDataSet("select b.FeeName" + from + " group by b.FeeName order by min(b.FeeTypeId);"
                + "select st.RollNo, st.StudentName, b.FeeName, sum(b.BalanceAmount) as Amount, st.ParentPhone as MobileNo" + from + due
                + " group by st.RollNo, st.StudentName, b.FeeName, st.ParentPhone order by st.RollNo, min(b.FeeTypeId);"
                + "select b.FeeName" + from + due + " group by b.FeeName order by min(b.FeeTypeId)", args);
        }
    }
}
