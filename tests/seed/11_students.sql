-- A student who has paid everything.
insert into tblStudents (StudentId, RollNo, StudentName, CourseId, BranchId, SemesterId, YearId, SectionId, Batch, SeatTypeId)
    values (300, '26CS300', 'Meena Iyer', 1, 1, 1, 1, 1, 2026, 1);
insert into tblStudentFees (SlNo, StudentId, YearId, FeeTypeId, Amount, DueDate) values (300, 300, 1, 1, 40000, '2026-08-31');
insert into tblReceipts (ReceiptId, ReceiptNo, StudentId, ReceiptDate, PayMethod, UserId) values (300, '3001', 300, '2026-07-01', 'CA', 1);
insert into tblReceiptDetails (ReceiptId, FeeTypeId, YearId, Amount) values (300, 1, 1, 40000);
insert into tblUsers (UserCode, UserName, Password) values ('26CS300', 'Meena Iyer', 'meena');
