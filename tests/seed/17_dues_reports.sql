-- Dues reports: course 900 with two branches; in branch MPC, first years who owe (one a
-- scholarship student, one with a due-date permission still ahead, one who paid all) and a second
-- year with dues of two years; in branch BZC one first year.
insert into tblCourses (CourseId, CourseName, NoOfBranches, TermTypeId) values (900, 'B.Sc', 2, 1);
insert into tblBranches (BranchId, CourseId, Branch) values (900, 900, 'MPC'), (901, 900, 'BZC');
insert into tblSemesters (SemesterId, CourseId, YearId, SemesterName, Batch) values
    (900, 900, 1, 'I B.Sc', 2026), (901, 900, 2, 'II B.Sc', 2025);
insert into tblStudents (StudentId, RollNo, StudentName, CourseId, BranchId, SemesterId, YearId, SectionId, Batch,
        SeatTypeId, AdmissionType, Scholarship, Phone, ParentPhone, MotherPhone) values
    (900, '26BS900', 'Anil Kumar', 900, 900, 900, 1, 1, 2026, 1, 'C', false, '9000000900', '9100000900', null),
    (901, '26BS901', 'Bina Roy', 900, 900, 900, 1, 1, 2026, 1, 'C', true, '9000000901', '9100000901', null),
    (902, '26BS902', 'Chetan Rao', 900, 900, 900, 1, 1, 2026, 2, 'M', false, '9000000902', '9100000902', null),
    (903, '25BS903', 'Divya Sen', 900, 900, 901, 2, 1, 2025, 1, 'C', false, '9000000903', '9100000903', null),
    (904, '26BS904', 'Esha Pal', 900, 900, 900, 1, 1, 2026, 1, 'C', false, '9000000904', '9100000904', null),
    (905, '26BZ905', 'Farid Khan', 900, 901, 900, 1, 1, 2026, 1, 'C', false, '9000000905', null, '9200000905');
insert into tblStudentFees (SlNo, StudentId, YearId, FeeTypeId, Amount, RAmount, DueDate, PermissionDate) values
    (900, 900, 1, 1, 30000, 0, '2026-08-31', null),
    (901, 900, 1, 2, 10000, 0, '2026-08-31', '2020-01-31'),
    (902, 901, 1, 1, 20000, 15000, '2026-08-31', null),
    (903, 901, 1, 2, 5000, 0, '2026-08-31', null),
    (904, 902, 1, 1, 30000, 0, '2026-08-31', null),
    (905, 903, 1, 1, 30000, 0, '2025-08-31', null),
    (906, 903, 2, 1, 30000, 0, '2026-08-31', null),
    (907, 903, 2, 2, 10000, 0, '2026-08-31', null),
    (908, 904, 1, 1, 30000, 0, '2026-08-31', '2099-12-31'),
    (909, 905, 1, 1, 30000, 0, '2026-08-31', null);
insert into tblReceipts (ReceiptId, ReceiptNo, StudentId, ReceiptDate, PayMethod, UserId) values
    (900, '900', 900, '2026-07-01', 'CA', 1), (901, '901', 901, '2026-07-02', 'CA', 1),
    (902, '902', 902, '2026-07-03', 'CA', 1), (903, '903', 903, '2025-07-04', 'CA', 1);
insert into tblReceiptDetails (ReceiptId, FeeTypeId, YearId, Amount) values
    (900, 1, 1, 10000), (901, 2, 1, 5000), (902, 1, 1, 30000), (903, 1, 1, 30000);
insert into tblGovtReceipts (SerialNo, RefNo, RecDate, Amount) values (900, 'G900', '2026-09-01', 15000);
insert into tblGovtReceiptDetails (SerialNo, StudentId, YearId, FeeTypeId, RevenueId, Amount) values (900, 901, 1, 1, 1, 15000);
