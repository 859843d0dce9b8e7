-- Fee set-up and adjustments: B.Sc with two branches and two classes, a Diploma course, their students and fees;
-- the management tuition of I B.Sc; earlier adjustments of Farid (II B.Sc), Gita (bus fee) and Hari (Diploma) for the reports' filters.
insert into tblCourses (CourseId, CourseName, NoOfBranches, TermTypeId) values (600, 'B.Sc', 2, 1), (601, 'Diploma', 1, 1);
insert into tblBranches (BranchId, CourseId, Branch) values (600, 600, 'Physics'), (601, 600, 'Maths'), (602, 601, 'Civil');
insert into tblSemesters (SemesterId, CourseId, YearId, SemesterName, Batch) values
    (600, 600, 1, 'I B.Sc', 2026), (601, 600, 2, 'II B.Sc', 2025), (602, 601, 1, 'I Diploma', 2026);
insert into tblStudents (StudentId, RollNo, StudentName, CourseId, BranchId, SemesterId, YearId, SectionId, Batch, SeatTypeId, AdmissionType) values
    (600, '26BS600', 'Anil Kumar', 600, 600, 600, 1, 1, 2026, 1, 'C'),
    (601, '26BS601', 'Bala Murali', 600, 600, 600, 1, 1, 2026, 1, 'C'),
    (602, '26BS602', 'Chitra Devi', 600, 600, 600, 1, 1, 2026, 1, 'C'),
    (603, '26BS603', 'Deepa Rani', 600, 600, 600, 1, 1, 2026, 1, 'C'),
    (604, '26BS604', 'Esha Gupta', 600, 601, 600, 1, 1, 2026, 2, 'M'),
    (605, '25BS605', 'Farid Khan', 600, 600, 601, 2, 1, 2025, 1, 'C'),
    (606, '26BS606', 'Gita Menon', 600, 600, 600, 1, 1, 2026, 1, 'C'),
    (607, '26DP607', 'Hari Prasad', 601, 602, 602, 1, 1, 2026, 1, 'C');
insert into tblStudentFees (SlNo, StudentId, YearId, FeeTypeId, Amount, ActualAmount, DueDate) values
    (600, 600, 1, 1, 40000, 40000, '2026-08-31'), (601, 601, 1, 1, 40000, 40000, '2026-08-31'),
    (602, 602, 1, 1, 40000, 40000, '2026-08-31'), (603, 603, 1, 2, 10000, 10000, '2026-08-31'),
    (604, 604, 1, 1, 90000, null, '2026-08-31'), (605, 605, 2, 1, 35000, 40000, '2026-08-31'),
    (606, 606, 1, 2, 8000, 10000, '2026-08-31'), (607, 607, 1, 1, 25000, 30000, '2026-08-31');
insert into tblFeeAdjustments (SlNo, AdjustedAmount, AdjustmentType, Remarks, ModifiedBy, ModifiedDate) values
    (605, 35000, 'C', 'sports quota', 1, '2026-07-01 10:00'),
    (606, 8000, 'A', 'half route', 1, '2026-07-01 10:00'),
    (607, 25000, 'C', 'merit', 1, '2026-07-01 10:00');
insert into tblCourseFees (CourseId, YearId, FeeTypeId, AdmissionType, Amount) values (600, 1, 1, 'M', 90000);
-- Anil paid 10000 of his tuition.
insert into tblReceipts (ReceiptId, ReceiptNo, StudentId, ReceiptDate, PayMethod, UserId) values (600, '6001', 600, '2026-07-10', 'CA', 1);
insert into tblReceiptDetails (ReceiptId, FeeTypeId, YearId, Amount) values (600, 1, 1, 10000);
