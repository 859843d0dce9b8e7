-- Two courses, three students of B.Tech (two branches, two batches) and one of MBA; fees, a receipt.
insert into tblCourses (CourseId, CourseName, NoOfBranches, TermTypeId) values
    (1, 'B.Tech', 2, 2), (2, 'MBA', 1, 1);
insert into tblBranches (BranchId, CourseId, Branch) values (1, 1, 'CSE'), (2, 1, 'ECE'), (3, 2, 'Finance');
insert into tblSemesters (SemesterId, CourseId, YearId, SemesterName, Batch) values
    (1, 1, 1, 'I B.Tech I Sem', 2026), (2, 1, 2, 'II B.Tech I Sem', 2025), (3, 2, 1, 'I MBA', 2026);
insert into tblSections (SectionId, SectionName) values (1, 'A'), (2, 'B');
insert into tblSeatTypes (SeatTypeId, SeatType) values (1, 'Convener'), (2, 'Management');
insert into tblCastes (CasteId, CasteName) values (1, 'OC'), (2, 'BC'), (3, 'SC');
insert into tblBanks (BankId, BankName) values (1, 'State Bank'), (2, 'Canara Bank');
insert into tblStudents (StudentId, RollNo, StudentName, FatherName, CourseId, BranchId, SemesterId, YearId, SectionId,
        Batch, SeatTypeId, AdmissionType, CasteId, Scholarship, Phone, ParentPhone, Address) values
    (1, '26CS001', 'Asha Rao', 'Ramesh Rao', 1, 1, 1, 1, 1, 2026, 1, 'C', 2, true, '9000000001', '9100000001', 'Main Road, Guntur'),
    (2, '26EC002', 'Vikram Das', 'Mohan Das', 1, 2, 1, 1, 2, 2026, 2, 'M', 1, false, '9000000002', '9100000002', 'Lake View, Vijayawada'),
    (3, '25CS003', 'Priya Nair', 'Suresh Nair', 1, 1, 2, 2, 1, 2025, 1, 'C', 3, true, '9000000003', '9100000003', 'Hill Street, Tenali'),
    (4, '26MB004', 'Kiran Shah', 'Anil Shah', 2, 3, 3, 1, 1, 2026, 2, 'M', 1, false, '9000000004', '9100000004', 'Station Road, Ongole');
insert into tblRevenueHeads (RevenueId, RevenueName) values (1, 'Tuition Fee'), (2, 'Transport Fee'), (3, 'Special Fee');
insert into tblFeeTypes (FeeTypeId, FeeName, RevenueId, ParentId, FinePerDay) values
    (1, 'Tuition Fee', 1, null, 10), (2, 'Bus Fee', 2, null, 0), (3, 'Special Fee', 3, null, 0),
    (4, 'Library Fee', 3, 3, 0), (5, 'Lab Fee', 3, 3, 0);
insert into tblStudentFees (SlNo, StudentId, YearId, FeeTypeId, Amount, RAmount, DueDate, PermissionDate) values
    (1, 1, 1, 1, 35000, 35000, '2026-08-31', null),
    (2, 1, 1, 2, 12000, 0, '2026-08-31', null),
    (3, 2, 1, 1, 70000, 0, '2026-08-31', '2026-12-31'),
    (4, 3, 1, 1, 35000, 35000, '2025-08-31', null),
    (5, 3, 2, 1, 35000, 35000, '2026-08-31', null),
    (6, 4, 1, 1, 50000, 0, '2026-08-31', null);
select setval('tblstudentfees_slno_seq', 10000), setval('tblstudents_studentid_seq', 10000),
       setval('tblfeetypes_feetypeid_seq', 10000), setval('tblcourses_courseid_seq', 10000),
       setval('tblbranches_branchid_seq', 10000), setval('tblsemesters_semesterid_seq', 10000);
-- Asha paid her bus fee; Priya paid the first year's tuition.
insert into tblReceipts (ReceiptId, ReceiptNo, StudentId, ReceiptDate, PayMethod, UserId) values
    (1, '1001', 1, '2026-07-10', 'CA', 1), (2, '1002', 3, '2025-07-15', 'CA', 1);
insert into tblReceiptDetails (ReceiptId, FeeTypeId, YearId, Amount) values (1, 2, 1, 12000), (2, 1, 1, 35000);
select setval('tblreceipts_receiptid_seq', 10000);
insert into tblUsers (UserCode, UserName, Password) values ('26CS001', 'Asha Rao', 'asha'), ('25CS003', 'Priya Nair', 'priya');
