-- A diploma course of its own: scholarship students who owe (Ravi SC, Gopal BC), one who paid all (Sita), one non-scholar who owes (Lata).
insert into tblCourses (CourseId, CourseName, NoOfBranches, TermTypeId) values (1000, 'Diploma', 2, 1);
insert into tblBranches (BranchId, CourseId, Branch) values (1000, 1000, 'Civil'), (1001, 1000, 'Mech');
insert into tblSemesters (SemesterId, CourseId, YearId, SemesterName, Batch) values (1000, 1000, 2, 'II Diploma', 2025);
insert into tblStudents (StudentId, RollNo, StudentName, CourseId, BranchId, SemesterId, YearId, SectionId, Batch, SeatTypeId, CasteId, Scholarship, Address, LocalAddress) values
    (1000, 'D25001', 'Ravi Teja', 1000, 1000, 1000, 2, 1, 2025, 1, 3, true, 'Permanent Street 4', 'Hostel Block'),
    (1001, 'D25002', 'Sita Devi', 1000, 1000, 1000, 2, 1, 2025, 1, 3, false, null, 'Hostel Block'),
    (1002, 'D25003', 'Gopal Rao', 1000, 1001, 1000, 2, 1, 2025, 1, 2, true, 'Market Road', null),
    (1003, 'D25004', 'Lata Mani', 1000, 1000, 1000, 2, 1, 2025, 2, 3, false, 'NA', 'Lake Road Hostel');
insert into tblStudentFees (SlNo, StudentId, YearId, FeeTypeId, Amount, RAmount, DueDate) values
    (1000, 1000, 1, 1, 10000, 20000, '2025-08-31'), (1001, 1000, 2, 1, 10000, 20000, '2026-08-31'), (1002, 1000, 2, 2, 5000, 0, '2026-08-31'),
    (1003, 1001, 2, 1, 30000, 0, '2026-08-31'), (1004, 1002, 2, 1, 10000, 20000, '2026-08-31'), (1005, 1003, 2, 1, 30000, 0, '2026-08-31');
insert into tblReceipts (ReceiptId, ReceiptNo, StudentId, ReceiptDate, PayMethod, UserId) values
    (1000, '10001', 1000, '2025-07-01', 'CA', 1), (1001, '10002', 1000, '2026-07-01', 'CA', 1), (1002, '10003', 1001, '2026-07-02', 'CA', 1);
insert into tblReceiptDetails (ReceiptId, FeeTypeId, YearId, Amount) values (1000, 1, 1, 10000), (1001, 1, 2, 4000), (1002, 1, 2, 30000);
insert into tblGovtReceipts (SerialNo, RefNo, RecDate, Amount) values (1000, 'GO-1000', '2025-11-01', 15000);
insert into tblGovtReceiptDetails (SerialNo, StudentId, YearId, FeeTypeId, RevenueId, Amount) values (1000, 1000, 1, 1, 1, 15000);
