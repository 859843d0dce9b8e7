-- A course of its own (B.Pharm) for government receipts and counselling payments.
insert into tblRevenueHeads (RevenueId, RevenueName) values (10, 'Tuition') on conflict do nothing;
insert into tblCourses (CourseId, CourseName, NoOfBranches, TermTypeId) values (1100, 'B.Pharm', 2, 1);
insert into tblBranches (BranchId, CourseId, Branch) values (1100, 1100, 'Pharmaceutics'), (1101, 1100, 'Pharmacology');
insert into tblSemesters (SemesterId, CourseId, YearId, SemesterName, Batch) values
    (1100, 1100, 1, 'I B.Pharm', 2026), (1101, 1100, 2, 'II B.Pharm', 2025);
insert into tblFeeTypes (FeeTypeId, FeeName, RevenueId) values (1100, 'Pharm Tuition', 10);
-- 1100/1101: scholarship students (govtreceipts); 1102 is not one. 1104/1105: the report's receipts.
-- 1106/1107 owe first-year tuition (counselling), 1103 paid it at the counter; 1104/1108: a stored counselling DD.
insert into tblStudents (StudentId, RollNo, StudentName, CourseId, BranchId, SemesterId, YearId, Batch, SeatTypeId,
        AdmissionType, CasteId, Scholarship, ApplicationNo) values
    (1100, '26PH100', 'Ravi Kumar', 1100, 1100, 1100, 1, 2026, 1, 'C', 2, true, null),
    (1101, '26PH101', 'Lakshmi Devi', 1100, 1100, 1100, 1, 2026, 1, 'C', 3, true, null),
    (1102, '26PH102', 'Arjun Mehta', 1100, 1100, 1100, 1, 2026, 2, 'M', 1, false, null),
    (1103, '26PH103', 'Sita Ram', 1100, 1101, 1100, 1, 2026, 1, 'C', 1, false, null),
    (1104, '25PH104', 'Gopal Varma', 1100, 1100, 1101, 2, 2025, 1, 'C', 2, true, 'AP1104'),
    (1105, '25PH105', 'Divya Menon', 1100, 1100, 1101, 2, 2025, 2, 'M', 3, true, 'AP1105'),
    (1106, '26PH106', 'Farhan Ali', 1100, 1101, 1100, 1, 2026, 1, 'C', 2, false, null),
    (1107, '26PH107', 'Usha Rani', 1100, 1101, 1100, 1, 2026, 1, 'C', 1, false, null),
    (1108, '25PH108', 'Naveen Raj', 1100, 1101, 1101, 2, 2025, 1, 'C', 1, false, null);
insert into tblStudentFees (SlNo, StudentId, YearId, FeeTypeId, Amount, RAmount) values
    (1100, 1100, 1, 1100, 10000, 30000), (1101, 1101, 1, 1100, 10000, 30000), (1103, 1103, 1, 1100, 40000, 0),
    (1104, 1104, 1, 1100, 0, 30000), (1105, 1104, 2, 1100, 0, 30000), (1106, 1105, 1, 1100, 10000, 30000),
    (1107, 1105, 2, 1100, 10000, 30000), (1108, 1106, 1, 1100, 40000, 0), (1109, 1107, 1, 1100, 40000, 0);
insert into tblReceipts (ReceiptId, ReceiptNo, StudentId, ReceiptDate, PayMethod, UserId) values (1100, '11001', 1103, '2026-07-01', 'CA', 1);
insert into tblReceiptDetails (ReceiptId, FeeTypeId, YearId, Amount) values (1100, 1100, 1, 40000);
insert into tblGovtReceipts (SerialNo, RefNo, RecDate, Amount, DDNo, DDDate, Bank, Flag, UserId) values
    (1100, 'PROC-1100', '2025-10-01', 60000, 'DD501', '2025-09-28', 'State Bank', 'T', 1),
    (1101, 'PROC-1101', '2026-10-01', 45000, 'DD502', '2026-09-28', 'State Bank', 'T', 1);
insert into tblGovtReceiptDetails (SerialNo, StudentId, YearId, FeeTypeId, RevenueId, Amount) values
    (1100, 1104, 1, 1100, 10, 30000), (1100, 1105, 1, 1100, 10, 30000),
    (1101, 1104, 2, 1100, 10, 30000), (1101, 1105, 2, 1100, 10, 15000);
insert into tblCouncilingPayments (SerialNo, DDNo, DDDate, RecDate, BankName, Batch) values
    (1100, 'DD-1100', '2025-08-01', '2025-08-05', 'Canara Bank', 2025);
insert into tblCouncilingPaymentDetails (SerialNo, StudentId, Amount, YearId, RevenueId) values
    (1100, 1104, 20000, 1, 10), (1100, 1108, 25000, 1, 10);
select setval('tblgovtreceipts_serialno_seq', 10000), setval('tblcouncilingpayments_serialno_seq', 10000);
