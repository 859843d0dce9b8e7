using System;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // The students of a course, branch (0 for all) and class with their scholarship application numbers.
        public DataTable GetScholarApplicationNo(int courseId, int branchId, int semesterId)
        {
            return GetDataSet("select RollNo, StudentName, ApplicationNo from tblStudents where CourseId=@p0 and (@p1=0 or BranchId=@p1)"
                + " and SemesterId=@p2 order by RollNo", courseId, branchId, semesterId).Tables[0];
        }

        // Stores each roll number's (RNo) application number (AppNo, DBNull clears it); rows without a roll number are
        // passed over. Nothing is stored when a roll number names no student.
        public string SaveScholarApplicationNo(DataTable applicationNos)
        {
            return InTransaction(delegate (NpgsqlConnection con)
            {
                string missing = "";
                foreach (DataRow dr in applicationNos.Rows)
                    if (dr["RNo"].ToString() != "" && Command(con, "update tblStudents set ApplicationNo=@p1::varchar where RollNo=@p0",
                        new object[] { dr["RNo"], dr["AppNo"] }).ExecuteNonQuery() == 0)
                        missing += " " + dr["RNo"];
                return missing == "" ? "" : "No student with roll.no:" + missing;
            });
        }
    }
}
