-- A course of its own for the imports: students whose application numbers are set, who pay receipts taken
-- offline and get Vidya Deevena amounts.
insert into tblCourses (CourseId, CourseName, NoOfBranches, TermTypeId) values (1200, 'B.Pharm', 1, 1);
insert into tblBranches (BranchId, CourseId, Branch) values (1200, 1200, 'Pharmacy');
insert into tblSemesters (SemesterId, CourseId, YearId, SemesterName, Batch) values
    (1200, 1200, 1, 'I B.Pharm', 2026), (1201, 1200, 2, 'II B.Pharm', 2025);
insert into tblStudents (StudentId, RollNo, StudentName, CourseId, BranchId, SemesterId, YearId, Batch, Scholarship, ApplicationNo) values
    (1200, '26PH001', 'Anil Kumar', 1200, 1200, 1200, 1, 2026, true, null),
    (1201, '26PH002', 'Bindu Rani', 1200, 1200, 1200, 1, 2026, true, null),
    (1202, '26PH003', 'Chitra Devi', 1200, 1200, 1200, 1, 2026, true, 'AP1202'),
    (1203, '25PH004', 'Dinesh Babu', 1200, 1200, 1201, 2, 2025, true, 'AP1203'),
    (1204, '25PH005', 'Eswar Rao', 1200, 1200, 1201, 2, 2025, true, 'AP1204'),
    (1205, '25PH006', 'Farida Begum', 1200, 1200, 1201, 2, 2025, true, 'AP1205');
insert into tblStudentFees (SlNo, StudentId, YearId, FeeTypeId, Amount, RAmount, DueDate) values
    (1200, 1200, 1, 1, 40000, 0, '2026-08-31'), (1201, 1200, 1, 2, 10000, 0, '2026-08-31'),
    (1202, 1201, 1, 1, 40000, 0, '2026-08-31'), (1203, 1203, 2, 1, 40000, 0, '2026-08-31');
