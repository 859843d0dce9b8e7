-- Fee dues abstract: course 800 (two branches, batches 2026 and 2025) and course 801 for contrast.
-- Revenue head 10 is tuition in the dues pages; 2 (Transport) and 3 (Special) come from 02_common.
insert into tblRevenueHeads (RevenueId, RevenueName) values (10, 'Tuition') on conflict do nothing;
insert into tblCourses (CourseId, CourseName, NoOfBranches, TermTypeId) values (800, 'Dues Course', 2, 1), (801, 'Other Dues Course', 1, 1);
insert into tblBranches (BranchId, CourseId, Branch) values (800, 800, 'Civil'), (801, 800, 'Mech'), (802, 801, 'Arts');
insert into tblSemesters (SemesterId, CourseId, YearId, SemesterName, Batch) values
    (800, 800, 1, 'I DC', 2026), (801, 800, 2, 'II DC', 2025), (802, 801, 1, 'I ODC', 2026);
insert into tblFeeTypes (FeeTypeId, FeeName, RevenueId) values (800, 'DC Tuition', 10), (801, 'DC Bus', 2), (802, 'DC Special', 3);
-- A paid in full (the government her tuition), B in part, C nothing, E is detained, F an alumnus, G of the other course.
insert into tblStudents (StudentId, RollNo, StudentName, CourseId, BranchId, SemesterId, YearId, Batch, SeatTypeId, Scholarship, IsDetained, IsAlumni) values
    (800, 'DC800', 'Dues A', 800, 800, 800, 1, 2026, 1, true, false, false),
    (801, 'DC801', 'Dues B', 800, 800, 800, 1, 2026, 2, false, false, false),
    (802, 'DC802', 'Dues C', 800, 801, 800, 1, 2026, 2, false, false, false),
    (803, 'DC803', 'Dues D', 800, 801, 801, 2, 2025, 1, false, false, false),
    (804, 'DC804', 'Dues E', 800, 800, 800, 1, 2026, 2, false, true, false),
    (805, 'DC805', 'Dues F', 800, 801, 801, 2, 2025, 1, false, false, true),
    (806, 'DC806', 'Dues G', 801, 802, 802, 1, 2026, 2, false, false, false);
insert into tblStudentFees (SlNo, StudentId, YearId, FeeTypeId, Amount, RAmount) values
    (800, 800, 1, 800, 0, 40000), (801, 800, 1, 801, 10000, 0),
    (802, 801, 1, 800, 60000, 0), (803, 801, 1, 801, 10000, 0),
    (804, 802, 1, 800, 60000, 0),
    (805, 803, 1, 800, 50000, 0), (806, 803, 2, 800, 50000, 0), (807, 803, 2, 802, 5000, 0),
    (808, 804, 1, 800, 60000, 0),
    (809, 805, 1, 800, 30000, 0),
    (810, 806, 1, 800, 99000, 0);
insert into tblReceipts (ReceiptId, ReceiptNo, StudentId, ReceiptDate) values
    (800, 'DC1', 800, '2026-07-01'), (801, 'DC2', 801, '2026-07-02'), (802, 'DC3', 803, '2025-07-03'),
    (803, 'DC4', 803, '2026-07-04'), (804, 'DC5', 805, '2025-07-05');
insert into tblReceiptDetails (ReceiptId, FeeTypeId, YearId, Amount) values
    (800, 801, 1, 10000), (801, 800, 1, 20000), (802, 800, 1, 50000), (803, 802, 2, 5000), (804, 800, 1, 10000);
insert into tblGovtReceipts (SerialNo, RefNo, RecDate, Amount) values (800, 'DCG1', '2026-09-01', 40000);
insert into tblGovtReceiptDetails (SerialNo, StudentId, YearId, FeeTypeId, RevenueId, Amount) values (800, 800, 1, 800, 10, 40000);
