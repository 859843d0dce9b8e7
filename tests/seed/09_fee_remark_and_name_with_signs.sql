-- Course 1800, one student whose name holds an apostrophe and an ampersand, owing two fees
-- of a revenue head of its own, one with a remark; the course charges the first of them in year I.
insert into tblRevenueHeads (RevenueId, RevenueName) values (1800, 'C8 Fees');
insert into tblCourses (CourseId, CourseName, NoOfBranches, TermTypeId) values (1800, 'C8 Course', 1, 1);
insert into tblBranches (BranchId, CourseId, Branch) values (1800, 1800, 'C8 Branch');
insert into tblSemesters (SemesterId, CourseId, YearId, SemesterName, Batch) values (1800, 1800, 1, 'I C8', 2026);
insert into tblFeeTypes (FeeTypeId, FeeName, RevenueId) values (1800, 'C8 Tuition', 1800), (1801, 'C8 Bus', 1800);
insert into tblCourseFees (CourseId, YearId, FeeTypeId, AdmissionType, Amount) values (1800, 1, 1800, 'A', 5000);
insert into tblStudents (StudentId, RollNo, StudentName, CourseId, BranchId, SemesterId, YearId, SectionId, Batch,
        SeatTypeId, AdmissionType, ParentPhone) values
    (1800, 'C8001', 'D''Souza & Sons', 1800, 1800, 1800, 1, 1, 2026, 1, 'C', '9200001800');
insert into tblStudentFees (SlNo, StudentId, YearId, FeeTypeId, Amount, DueDate, Remarks) values
    (1800, 1800, 1, 1800, 5000, '2026-08-31', 'fee < 500 & father''s leave'), (1801, 1800, 1, 1801, 2000, '2026-08-31', null);
