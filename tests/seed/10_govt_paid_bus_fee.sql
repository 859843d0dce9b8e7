-- Course 1900. Nisha's bus fee has no reimbursed share, yet a government receipt paid 4000 of it.
insert into tblCourses (CourseId, CourseName, NoOfBranches, TermTypeId) values (1900, 'Govt Paid Course', 1, 1);
insert into tblBranches (BranchId, CourseId, Branch) values (1900, 1900, 'General');
insert into tblSemesters (SemesterId, CourseId, YearId, SemesterName, Batch) values (1900, 1900, 1, 'I GPC', 2026);
insert into tblStudents (StudentId, RollNo, StudentName, CourseId, BranchId, SemesterId, YearId, SectionId, Batch, SeatTypeId, Scholarship) values
    (1900, 'D9001', 'Nisha Verma', 1900, 1900, 1900, 1, 1, 2026, 1, false);
insert into tblStudentFees (SlNo, StudentId, YearId, FeeTypeId, Amount, RAmount, DueDate) values (1900, 1900, 1, 2, 10000, 0, '2026-08-31');
insert into tblGovtReceipts (SerialNo, RefNo, RecDate, Amount) values (1900, 'GR-D9001', '2019-03-15', 4000);
insert into tblGovtReceiptDetails (SerialNo, StudentId, YearId, FeeTypeId, RevenueId, Amount) values (1900, 1900, 1, 2, 2, 4000);
