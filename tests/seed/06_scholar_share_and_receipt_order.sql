-- Course 1500. Scholar K owes 8000 of his own tuition share (paid 2000 of 10000) and the 30000 reimbursed;
-- L has a fee whose id is above 255. Two government receipts in two months, for the list's order.
insert into tblRevenueHeads (RevenueId, RevenueName) values (10, 'Tuition') on conflict do nothing;
insert into tblCourses (CourseId, CourseName, NoOfBranches, TermTypeId) values (1500, 'Scholar Course', 1, 1);
insert into tblBranches (BranchId, CourseId, Branch) values (1500, 1500, 'General');
insert into tblSemesters (SemesterId, CourseId, YearId, SemesterName, Batch) values (1500, 1500, 1, 'I SC', 2026);
insert into tblFeeTypes (FeeTypeId, FeeName, RevenueId) values (1500, 'SC Tuition', 10), (921, 'SC Lab', 3);
insert into tblStudents (StudentId, RollNo, StudentName, CourseId, BranchId, SemesterId, YearId, Batch, SeatTypeId, Scholarship) values
    (1500, 'SC1500', 'Scholar K', 1500, 1500, 1500, 1, 2026, 1, true),
    (1501, 'SC1501', 'Student L', 1500, 1500, 1500, 1, 2026, 2, false);
insert into tblStudentFees (SlNo, StudentId, YearId, FeeTypeId, Amount, RAmount) values
    (1500, 1500, 1, 1500, 10000, 30000), (1501, 1501, 1, 921, 3000, 0);
insert into tblReceipts (ReceiptId, ReceiptNo, StudentId, ReceiptDate) values (1500, 'SC1', 1500, '2026-07-01');
insert into tblReceiptDetails (ReceiptId, FeeTypeId, YearId, Amount) values (1500, 1500, 1, 2000);
insert into tblGovtReceipts (SerialNo, RefNo, RecDate, Amount) values (1500, 'GR-ORD1', '2023-11-15', 100), (1501, 'GR-ORD2', '2023-12-05', 100);
