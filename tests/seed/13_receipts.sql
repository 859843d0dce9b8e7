-- Receipts (oldreceipt, StaffFeeCollection, certificate, rptfeecollection): a course of its own with four
-- students, two cashiers and receipts in March 2019, around it (28 Feb, 1 Apr) and a year before.
insert into tblUsers (UserId, UserCode, UserName, Password, LevelId) values
    (500, 'cash5a', 'Cashier Five A', 'cash5a', 2), (501, 'cash5b', 'Cashier Five B', 'cash5b', 2);
insert into tblCourses (CourseId, CourseName, NoOfBranches, TermTypeId) values (500, 'B.Pharm', 2, 1);
insert into tblBranches (BranchId, CourseId, Branch) values (500, 500, 'Pharmaceutics'), (501, 500, 'Pharmacology');
insert into tblSemesters (SemesterId, CourseId, YearId, SemesterName, Batch) values
    (500, 500, 1, 'I B.Pharm', 2018), (501, 500, 2, 'II B.Pharm', 2017);
insert into tblStudents (StudentId, RollNo, StudentName, CourseId, BranchId, SemesterId, YearId, Batch) values
    (500, '18BP500', 'Anil Kumar', 500, 500, 500, 1, 2018), (501, '18BP501', 'Bhavana Reddy', 500, 501, 500, 1, 2018),
    (502, '17BP502', 'Chandra Sekhar', 500, 500, 501, 2, 2017), (503, '17BP503', 'Divya Teja', 500, 501, 501, 2, 2017);
insert into tblReceipts (ReceiptId, ReceiptNo, StudentId, ReceiptDate, PayMethod, BankId, BankName, Branch, DDNo, DDDate, Remarks, UserId) values
    (500, '590001', 500, '2019-03-01', 'CA', null, null, null, null, null, 'first term', 500),
    (501, '590002', 501, '2019-03-05', 'DD', 1, 'State Bank', 'Guntur', 'DD5002', '2019-03-04', null, 500),
    (502, '590003', 502, '2019-03-31', 'CA', null, null, null, null, null, null, 501),
    (503, '590005', 500, '2019-04-01', 'CA', null, null, null, null, null, null, 500),
    (504, '590001', 503, '2018-03-02', 'CH', 2, 'Canara Bank', 'Ongole', 'CH77', '2018-03-01', null, 501),
    (505, '590006', 503, '2019-02-28', 'CA', null, null, null, null, null, null, 501);
insert into tblReceiptDetails (ReceiptId, FeeTypeId, YearId, Amount, FineAmount) values
    (500, 1, 1, 10000, 100), (500, 2, 1, 3000, 0), (501, 1, 1, 20000, 0), (502, 4, 2, 500, 0), (502, 5, 2, 700, 0),
    (503, 2, 1, 2000, 0), (504, 1, 2, 15000, 0), (505, 1, 2, 1111, 0);
-- Officer 4's book for year 1 has 590004 free; officer 5's is used up.
insert into tblReceiptBooks (OfficerId, YearId, FromNo, ToNo) values (4, 1, 590001, 590010), (5, 1, 590001, 590003);
insert into tblCertificateReceipts (SerialNo, StudentId, Certificate, DOP, Amount, Remarks) values
    (500, 500, 'T', '2019-03-03', 150, 'TC issued');
select setval('tblcertificatereceipts_serialno_seq', 10000);
