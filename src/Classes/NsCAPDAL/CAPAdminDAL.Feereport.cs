using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // The students' fee rows of a course, filtered by branch, class, revenue head, seat type, section,
        // year of study and batch (0: all of them), leaving out scholarship students when asked.
        const string FeeReportFees = StudentFeesSql + " where st.CourseId=@p0 and (@p1=0 or st.BranchId=@p1) and (@p2=0 or st.SemesterId=@p2)"
            + " and (@p3=0 or f.RevenueId=@p3) and (@p4=0 or st.SeatTypeId=@p4) and (@p5=0 or st.SectionId=@p5)"
            + " and (@p6=0 or sf.YearId=@p6) and (@p7=0 or st.Batch=@p7) and not (@p8 and st.Scholarship)";

        // Two tables: the revenue heads committed, and per student and head the committed amount (whole and
        // reimbursed share), what the student and the government paid, and the receipts behind it.
        public DataSet GetFeeReport(int courseId, int branchId, int semesterId, int feeTypeId, int seatTypeId, int sectionId, int yearId, int batch, bool excludeScholar)
        {
            return GetDataSet("select distinct fees.RevenueId, r.RevenueName as FeeTypeName from (" + FeeReportFees + ") fees"
                + " join tblRevenueHeads r on r.RevenueId=fees.RevenueId order by fees.RevenueId;"
                + "select fees.RevenueId, coalesce(t.SeatType, '') as StudentType, coalesce(t.SeatType, '') as SeatType, st.RollNo, st.StudentName,"
                + " st.Scholarship, sum(fees.Amount) as TotalAmount, sum(fees.RAmount) as RAmount, sum(fees.PaidAmount + fees.GovtPaid) as PaidAmount,"
                + " sum(fees.PaidAmount) as StudentPaid, sum(fees.GovtPaid) as ScholarAmount, min(fees.DueDate) as DueDate,"
                + " (select string_agg(r.ReceiptNo || ' ' || to_char(r.ReceiptDate, 'DD/MM/YYYY') || ' ' || d.Amount, '~' order by r.ReceiptDate)"
                + " from tblReceipts r join tblReceiptDetails d on d.ReceiptId=r.ReceiptId join tblFeeTypes rf on rf.FeeTypeId=d.FeeTypeId"
                + " where r.StudentId=st.StudentId and rf.RevenueId=fees.RevenueId and (@p6=0 or d.YearId=@p6)) as ReceiptDetails,"
                + " (select string_agg(gr.RefNo || ' ' || to_char(gr.RecDate, 'DD/MM/YYYY') || ' ' || gd.Amount, '~' order by gr.RecDate)"
                + " from tblGovtReceipts gr join tblGovtReceiptDetails gd on gd.SerialNo=gr.SerialNo join tblFeeTypes gf on gf.FeeTypeId=gd.FeeTypeId"
                + " where gd.StudentId=st.StudentId and gf.RevenueId=fees.RevenueId and (@p6=0 or gd.YearId=@p6)) as ReimburseDetails"
                + " from (" + FeeReportFees + ") fees join tblStudents st on st.StudentId=fees.StudentId left join tblSeatTypes t on t.SeatTypeId=st.SeatTypeId"
                + " group by fees.RevenueId, st.StudentId, t.SeatType order by st.RollNo",
                courseId, branchId, semesterId, feeTypeId, seatTypeId, sectionId, yearId, batch, excludeScholar);
        }
    }
}
