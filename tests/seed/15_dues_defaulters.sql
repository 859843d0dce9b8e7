-- FeeDues and FeeDefaultersNew: a course of their own (B.Pharm), its first-year fees, four second-year students.
insert into tblCourses (CourseId, CourseName, NoOfBranches, TermTypeId) values (700, 'B.Pharm', 1, 1);
insert into tblBranches (BranchId, CourseId, Branch) values (700, 700, 'Pharmacy');
insert into tblSemesters (SemesterId, CourseId, YearId, SemesterName, Batch) values
    (700, 700, 1, 'I B.Pharm', 2026), (701, 700, 2, 'II B.Pharm', 2025);
insert into tblCourseFees (CourseId, YearId, FeeTypeId, AdmissionType, Amount) values
    (700, 1, 1, 'C', 30000), (700, 1, 1, 'M', 60000), (700, 1, 2, 'A', 9000);
-- Ravi and Meena owe, Arjun paid in full, Sita (section B) owes.
insert into tblStudents (StudentId, RollNo, StudentName, CourseId, BranchId, SemesterId, YearId, SectionId, Batch,
        SeatTypeId, AdmissionType, ParentPhone) values
    (700, '25PH700', 'Ravi Teja', 700, 700, 701, 2, 1, 2025, 1, 'C', '9200000700'),
    (701, '25PH701', 'Meena Kumari', 700, 700, 701, 2, 1, 2025, 2, 'M', '9200000701'),
    (702, '25PH702', 'Arjun Reddy', 700, 700, 701, 2, 1, 2025, 1, 'C', '9200000702'),
    (703, '25PH703', 'Sita Devi', 700, 700, 701, 2, 2, 2025, 1, 'C', '9200000703');
-- Meena may pay her bus fee till 2099.
insert into tblStudentFees (SlNo, StudentId, YearId, FeeTypeId, Amount, DueDate, PermissionDate) values
    (700, 700, 2, 1, 30000, '2026-07-31', null), (701, 700, 2, 2, 9000, '2026-07-31', null),
    (702, 701, 2, 1, 60000, '2026-07-31', null), (703, 702, 2, 1, 30000, '2026-07-31', null),
    (704, 703, 2, 1, 30000, '2026-07-31', null), (705, 701, 2, 2, 9000, '2026-07-31', '2099-12-31');
-- Ravi paid 10000 of his tuition, Arjun all of his.
insert into tblReceipts (ReceiptId, ReceiptNo, StudentId, ReceiptDate) values (700, '7001', 700, '2026-08-01'), (701, '7002', 702, '2026-08-02');
insert into tblReceiptDetails (ReceiptId, FeeTypeId, YearId, Amount) values (700, 1, 2, 10000), (701, 1, 2, 30000);
