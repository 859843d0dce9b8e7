using System.Data;

/// <summary>
/// Runs the report functions of the database (db/schema.sql) for rptacadamicfeedues' page method.
/// </summary>
public class dbconn : NsCAPDAL.CAPAdminDAL
{
    // The named function's rows for a course, branch and academic year (each as text).
    public DataSet GetDatatable11(string procedure, string course, string branch, string asyr)
    {
        return GetDataSet("select * from " + procedure + "(@p0, @p1, @p2)", course, branch, asyr);
    }
}
