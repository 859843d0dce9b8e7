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
            string missing = "";
            using (NpgsqlConnection con = new NpgsqlConnection(ConnectionString))
            {
                con.Open();
                using (NpgsqlTransaction tran = con.BeginTransaction())
                {
                    foreach (DataRow dr in applicationNos.Rows)
                    {
                        if (dr["RNo"].ToString() == "")
                            continue;
                        NpgsqlCommand cmd = Command(con, "update tblStudents set ApplicationNo=@p1::varchar where RollNo=@p0", new object[] { dr["RNo"], dr["AppNo"] });
                        cmd.Transaction = tran;
                        if (cmd.ExecuteNonQuery() == 0)
                            missing += " " + dr["RNo"];
                    }
                    if (missing != "")
                        return "No student with roll.no:" + missing;
                    tran.Commit();
                }
            }
            return "";
        }
    }
}
