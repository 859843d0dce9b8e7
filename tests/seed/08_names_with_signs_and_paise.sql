-- A course of its own whose names hold '&' and apostrophes, amounts with paise, a cashier
-- whose code holds an apostrophe; receipts in May 2017, a counselling DD of batch 2026.
insert into tblUsers (UserId, UserCode, UserName, Password, LevelId) values (1700, 'o''neil', 'O''Neil & Sons', 'b7pw', 2);
insert into tblCourses (CourseId, CourseName, NoOfBranches, TermTypeId) values (1700, 'Commerce & Law', 2, 1);
insert into tblBranches (BranchId, CourseId, Branch) values (1700, 1700, 'Tax & Audit'), (1701, 1700, 'Women''s Studies');
insert into tblSemesters (SemesterId, CourseId, YearId, SemesterName, Batch) values (1700, 1700, 1, 'I Com & Law', 2026);
insert into tblFeeTypes (FeeTypeId, FeeName, RevenueId) values (1700, 'Lab & Library Fee', 1);
insert into tblStudents (StudentId, RollNo, StudentName, CourseId, BranchId, SemesterId, YearId, Batch) values
    (1700, 'B7001', 'D''Souza & Sons', 1700, 1700, 1700, 1, 2026), (1701, 'B7002', 'Anita Rao', 1700, 1701, 1700, 1, 2026);
insert into tblStudentFees (SlNo, StudentId, YearId, FeeTypeId, Amount) values (1700, 1700, 1, 1700, 1000), (1701, 1701, 1, 1700, 1000);
insert into tblReceipts (ReceiptId, ReceiptNo, StudentId, ReceiptDate, PayMethod, BankName, Branch, DDNo, DDDate, Remarks, UserId) values
    (1700, 'B7R1', 1700, '2017-05-02', 'CA', null, null, null, null, 'fee < 500 & bus', 1700),
    (1701, 'B7R2', 1701, '2017-05-03', 'DD', 'Canara Bank', 'Guntur', 'DD1701', '2017-05-01', null, 1700);
insert into tblReceiptDetails (ReceiptId, FeeTypeId, YearId, Amount) values (1700, 1700, 1, 100.50), (1701, 1700, 1, 200.25);
insert into tblCouncilingPayments (SerialNo, DDNo, DDDate, RecDate, BankName, Batch) values (1700, 'DD-1700', '2026-08-01', '2026-08-05', 'State Bank', 2026);
insert into tblCouncilingPaymentDetails (SerialNo, StudentId, Amount, YearId, RevenueId) values (1700, 1700, 100.50, 1, 10), (1700, 1701, 200.25, 1, 10);
