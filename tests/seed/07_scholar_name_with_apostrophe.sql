-- Course 1600, whose scholarship student's name holds an apostrophe, with a government receipt line.
insert into tblCourses (CourseId, CourseName, NoOfBranches, TermTypeId) values (1600, 'A6 Course', 1, 1);
insert into tblBranches (BranchId, CourseId, Branch) values (1600, 1600, 'General');
insert into tblSemesters (SemesterId, CourseId, YearId, SemesterName, Batch) values (1600, 1600, 1, 'I A6', 2026);
insert into tblFeeTypes (FeeTypeId, FeeName, RevenueId) values (1600, 'A6 Tuition', 10);
insert into tblStudents (StudentId, RollNo, StudentName, CourseId, BranchId, SemesterId, YearId, Batch, SeatTypeId,
        AdmissionType, CasteId, Scholarship) values (1600, 'A6001', 'Mary D''Souza', 1600, 1600, 1600, 1, 2026, 1, 'C', 2, true);
insert into tblGovtReceipts (SerialNo, RefNo, RecDate, Amount, Flag, UserId) values (1600, 'A6-PROC', '2026-11-02', 5000, 'T', 1);
insert into tblGovtReceiptDetails (SerialNo, StudentId, YearId, FeeTypeId, RevenueId, Amount) values (1600, 1600, 1, 1600, 10, 5000);
