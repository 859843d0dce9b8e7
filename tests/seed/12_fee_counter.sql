-- Fee counter (FeePayments, newpayment, newreceipt): four students of a course of their own, with fees of their own.
insert into tblCourses (CourseId, CourseName, NoOfBranches, TermTypeId) values (400, 'B.Sc', 2, 1);
insert into tblBranches (BranchId, CourseId, Branch) values (400, 400, 'Physics'), (401, 400, 'Maths');
insert into tblSemesters (SemesterId, CourseId, YearId, SemesterName, Batch) values (400, 400, 1, 'I B.Sc', 2026);
insert into tblFeeTypes (FeeTypeId, FeeName, RevenueId, ParentId, FinePerDay, GroupId) values
    (400, 'Counter Tuition', 1, null, 10, 1), (401, 'Counter Bus', 2, null, 0, 2), (402, 'Counter Exam', 3, null, 5, 1),
    (403, 'Counter Special', 3, null, 0, 1), (404, 'Counter Library', 3, 403, 2, 1), (405, 'Counter Lab', 3, 403, 0, 1);
-- Exam fee: 5 a day for the first 10 days late, then 10 a day.
insert into tblFineSlabs (FeeTypeId, DueDays, FineAmount) values (402, 10, 5), (402, 30, 10);
insert into tblStudents (StudentId, RollNo, StudentName, CourseId, BranchId, SemesterId, YearId, SectionId, Batch,
        SeatTypeId, AdmissionType, CasteId, Scholarship, Photo) values
    (400, '26CS400', 'Ravi Teja', 400, 400, 400, 1, 1, 2026, 1, 'C', 2, false, 'TempPhotos/26CS400.jpg'),
    (401, '26CS401', 'Meena Iyer', 400, 400, 400, 1, 2, 2026, 2, 'M', 1, true, null),
    (402, '26CS402', 'Arjun Rao', 400, 401, 400, 1, 1, 2026, 1, 'C', 3, false, null),
    (403, '26CS403', 'Lata Sen', 400, 400, 400, 1, 1, 2026, 1, 'C', 1, false, null);
insert into tblStudentFees (SlNo, StudentId, YearId, FeeTypeId, Amount, RAmount, DueDate, PermissionDate) values
    (400, 400, 1, 400, 40000, 5000, '2026-06-30', null), (401, 400, 1, 401, 10000, 0, '2026-12-31', null),
    (402, 401, 1, 400, 30000, 0, '2026-06-30', null), (403, 401, 1, 404, 2000, 0, '2026-06-30', null), (404, 401, 1, 405, 3000, 0, '2026-12-31', null),
    (405, 402, 1, 400, 20000, 0, '2026-06-30', null), (406, 402, 1, 402, 1000, 0, '2026-06-01', null), (407, 402, 1, 401, 8000, 0, '2026-12-31', null),
    (408, 403, 1, 400, 25000, 0, '2026-06-30', null),
    (409, 402, 1, 404, 2000, 0, '2026-06-30', '2026-07-31');
-- Arjun may pay his library fee till the end of July. He paid his tuition in full.
insert into tblReceipts (ReceiptId, ReceiptNo, StudentId, ReceiptDate, PayMethod, UserId) values (400, '400', 402, '2026-06-20', 'CA', 1);
insert into tblReceiptDetails (ReceiptId, FeeTypeId, YearId, Amount) values (400, 400, 1, 20000);
