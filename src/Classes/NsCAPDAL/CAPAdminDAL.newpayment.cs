/*
 * Looks up one student by roll number and returns the course, section, caste, name and admission
 * type through out parameters, keeping blanks and '-' when no student matches.
 */
using System;
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // feeType is the student's admission type (C convener, M management ...); blanks for an unknown roll number.
        public void GetStudentInformation(string rollNo, out string course, out string section, out string cat, out string studentName, out char feeType)
        {
            // Section and caste are left joins, so a student without them still matches and those
            // fields come back empty.
            DataTable dt = GetDataSet("select c.CourseName, sc.SectionName, ca.CasteName, s.StudentName, s.AdmissionType from tblStudents s"
                + " join tblCourses c on c.CourseId=s.CourseId left join tblSections sc on sc.SectionId=s.SectionId"
                + " left join tblCastes ca on ca.CasteId=s.CasteId where s.RollNo=@p0", rollNo).Tables[0];
            // Every out parameter must be set before returning, so these defaults are what a
            // caller gets for an unknown roll number.
            course = section = cat = studentName = "";
            feeType = '-';
            if (dt.Rows.Count > 0)
            {
                // Only the first matching row is read.
                DataRow dr = dt.Rows[0];
                course = dr["CourseName"].ToString();
                section = dr["SectionName"].ToString();
                cat = dr["CasteName"].ToString();
                studentName = dr["StudentName"].ToString();
                feeType = Convert.ToChar(dr["AdmissionType"]);
            }
        }
    }
}
