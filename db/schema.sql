-- The fee-payments module's tables (PostgreSQL). Loaded into a new database by start.sh and test.sh.

-- Staff (LevelId set) and students (LevelId null, UserCode = roll number) who log in.
create table tblUsers (
    UserId   smallserial primary key,
    UserCode varchar(30) not null unique,
    UserName varchar(100) not null,
    Password varchar(100) not null,
    LevelId  smallint
);

-- ===== Common tables: every page reads these =====

-- 1 Year, 2 Semester: how a course counts its terms.
create table tblTermTypes (
    TermTypeId   smallint primary key,
    TermTypeName varchar(20) not null
);

create table tblCourses (
    CourseId     serial primary key,
    CourseName   varchar(100) not null,
    NoOfBranches integer not null default 1,
    TermTypeId   smallint not null default 1 references tblTermTypes
);

create table tblBranches (
    BranchId serial primary key,
    CourseId integer not null references tblCourses,
    Branch   varchar(100) not null
);

-- Years of study (I, II, III ...): fees are committed per year.
create table tblYears (
    YearId   smallint primary key,
    YearName varchar(20) not null
);

-- A class: one batch of a course in one year (or semester) of study.
create table tblSemesters (
    SemesterId   serial primary key,
    CourseId     integer not null references tblCourses,
    YearId       smallint not null references tblYears,
    SemesterName varchar(50) not null,
    Batch        integer not null
);

create table tblSections (
    SectionId   serial primary key,
    SectionName varchar(10) not null
);

create table tblSeatTypes (
    SeatTypeId serial primary key,
    SeatType   varchar(30) not null
);

create table tblCastes (
    CasteId   serial primary key,
    CasteName varchar(30) not null
);

create table tblBanks (
    BankId   serial primary key,
    BankName varchar(100) not null
);

create table tblStudents (
    StudentId     serial primary key,
    RollNo        varchar(20) not null unique,
    StudentName   varchar(100) not null,
    FatherName    varchar(100),
    CourseId      integer not null references tblCourses,
    BranchId      integer not null references tblBranches,
    SemesterId    integer not null references tblSemesters,
    YearId        smallint not null references tblYears,
    SectionId     integer references tblSections,
    Batch         integer not null,
    SeatTypeId    integer references tblSeatTypes,
    AdmissionType char(1) not null default 'C',
    CasteId       integer references tblCastes,
    Scholarship   boolean not null default false,
    IsDetained    boolean not null default false,
    IsAlumni      boolean not null default false,
    Phone         varchar(20),
    ParentPhone   varchar(20),
    Address       varchar(300),
    Photo         varchar(200)
);

create table tblRevenueHeads (
    RevenueId   smallint primary key,
    RevenueName varchar(100) not null
);

-- A fee (Tuition, Bus ...) under a revenue head; a sub-head names its parent fee.
create table tblFeeTypes (
    FeeTypeId  serial primary key,
    FeeName    varchar(100) not null,
    RevenueId  smallint not null references tblRevenueHeads,
    ParentId   integer references tblFeeTypes,
    FinePerDay numeric(12,2) not null default 0
);

-- What a student is committed to pay for a fee in a year of study: Amount is the student's share,
-- RAmount the share the government reimburses.
create table tblStudentFees (
    SlNo           serial primary key,
    StudentId      integer not null references tblStudents,
    YearId         smallint not null references tblYears,
    FeeTypeId      integer not null references tblFeeTypes,
    Amount         numeric(12,2) not null default 0,
    RAmount        numeric(12,2) not null default 0,
    DueDate        date,
    PermissionDate date,
    Remarks        varchar(200),
    unique (StudentId, YearId, FeeTypeId)
);

-- Receipts taken at the counter (and imported ones), one line per fee paid.
create table tblReceipts (
    ReceiptId   serial primary key,
    ReceiptNo   varchar(20) not null,
    StudentId   integer not null references tblStudents,
    ReceiptDate date not null,
    PayMethod   varchar(2) not null default 'CA',
    BankId      integer,
    BankName    varchar(100),
    Branch      varchar(100),
    DDNo        varchar(30),
    DDDate      date,
    Remarks     varchar(200),
    UserId      smallint,
    EntryTime   timestamp not null default now()
);

create table tblReceiptDetails (
    ReceiptId  integer not null references tblReceipts on delete cascade,
    FeeTypeId  integer not null references tblFeeTypes,
    YearId     smallint not null references tblYears,
    Amount     numeric(12,2) not null default 0,
    FineAmount numeric(12,2) not null default 0
);

-- Government (scholarship) receipts, shared out over students: the reimbursed share paid.
create table tblGovtReceipts (
    SerialNo  serial primary key,
    RefNo     varchar(50) not null,
    RecDate   date not null,
    Amount    numeric(12,2) not null,
    DDNo      varchar(30),
    DDDate    date,
    Bank      varchar(100),
    Flag      char(1),
    UserId    smallint
);

create table tblGovtReceiptDetails (
    SerialNo  integer not null references tblGovtReceipts on delete cascade,
    StudentId integer not null references tblStudents,
    YearId    smallint not null references tblYears,
    FeeTypeId integer references tblFeeTypes,
    RevenueId smallint references tblRevenueHeads,
    Amount    numeric(12,2) not null,
    AccRefNo  serial              -- the line's key: pages update lines by "Where AccRefNo=<number>"
);

-- Counselling fees paid by demand draft for a batch's students.
create table tblCouncilingPayments (
    SerialNo serial primary key,
    DDNo     varchar(30),
    DDDate   date,
    RecDate  date,
    BankName varchar(100),
    Batch    integer
);

create table tblCouncilingPaymentDetails (
    SerialNo  integer not null references tblCouncilingPayments on delete cascade,
    StudentId integer not null references tblStudents,
    Amount    numeric(12,2) not null,
    YearId    smallint,
    RevenueId smallint
);

-- Each fee commitment with what has been paid against it: Paid at the counter, GovtPaid by government receipts.
create view vwStudentFeeDues as
select sf.SlNo, sf.StudentId, sf.YearId, sf.FeeTypeId, ft.RevenueId, sf.Amount, sf.RAmount, sf.DueDate, sf.PermissionDate,
    coalesce((select sum(d.Amount) from tblReceiptDetails d join tblReceipts r on r.ReceiptId = d.ReceiptId
        where r.StudentId = sf.StudentId and d.FeeTypeId = sf.FeeTypeId and d.YearId = sf.YearId), 0) as Paid,
    coalesce((select sum(g.Amount) from tblGovtReceiptDetails g
        where g.StudentId = sf.StudentId and g.FeeTypeId = sf.FeeTypeId and g.YearId = sf.YearId), 0) as GovtPaid
from tblStudentFees sf join tblFeeTypes ft on ft.FeeTypeId = sf.FeeTypeId;

insert into tblTermTypes values (1, 'Year'), (2, 'Semester');
insert into tblYears values (1, 'I'), (2, 'II'), (3, 'III'), (4, 'IV'), (5, 'V');

-- ===== Feereport, feeremainders, schdefaulters =====
-- Reminder letters go to the permanent address (tblStudents.Address), else to the local one.
alter table tblStudents add column LocalAddress varchar(300);

-- ===== setschno, receiptsoffline, vidyadeevena, rptvidyadeevena =====

-- The number of a student's scholarship application (setschno sets it; the Vidya Deevena sheets name students by it).
alter table tblStudents add column ApplicationNo varchar(30);

-- Vidya Deevena: the fee reimbursement the government released for a student in a quarter of an academic year,
-- against a revenue head.
create table tblVidyaDeevena (
    AcademicYear integer not null,
    QuarterNo    smallint not null,
    StudentId    integer not null references tblStudents,
    RevenueId    smallint not null references tblRevenueHeads,
    Amount       numeric(12,2) not null,
    ReleasedOn   date not null,
    UserId       smallint,
    primary key (AcademicYear, QuarterNo, StudentId, RevenueId)
);

-- ===== FeeDues, FeeDefaultersNew =====

-- The fees a course charges for a year of study, to one admission type of student ('A': all; else as
-- tblStudents.AdmissionType) and entry type ('A': all), with the amount: FeeDues offers it for each student's dues.
create table tblCourseFees (
    CourseId      integer not null references tblCourses,
    YearId        smallint not null references tblYears,
    FeeTypeId     integer not null references tblFeeTypes,
    AdmissionType char(1) not null default 'A',
    EntryType     char(1) not null default 'A',
    Amount        numeric(12,2) not null default 0
);

-- The GSM modem that sends the parents' SMS: its serial port number, baud rate and timeout.
create table tblModemSettings (
    PortNo   integer not null,
    BaudRate integer not null,
    TimeOut  integer not null
);
insert into tblModemSettings (PortNo, BaudRate, TimeOut) values (1, 9600, 300);

-- ===== FeePayments, newpayment, newreceipt =====

-- Late-fee slabs of a fee: each slab charges FineAmount a day for the days up to DueDays past the
-- due date (counted on from the slab before); days past the last slab go at its rate.
create table tblFineSlabs (
    FeeTypeId  integer not null references tblFeeTypes,
    DueDays    smallint not null,
    FineAmount numeric(12,2) not null
);

-- Fees of one group go on one receipt when a payment is split into a receipt per group.
alter table tblFeeTypes add column GroupId smallint not null default 0;
alter table tblReceipts add column GroupId smallint not null default 0,
    add column IsSinglePrint boolean not null default true;


-- ===== rptfeedues, rptacadamicfeedues =====

-- The dues report shows the father's mobile, else the mother's.
alter table tblStudents add column MotherPhone varchar(20);

-- The group dues of the academic year pAsyr (a fee of year Y of batch B falls in B + Y - 1) by
-- course, branch and year of study; pCourse and pBranch are ids, '' or '0' for all. Paid counts
-- receipts and government receipts.
create function PRS_GroupDue_report_ByCourseBranchYear(pCourse text, pBranch text, pAsyr text)
returns table (CourseName varchar, BranchName varchar, YearName varchar, NoOfStudents bigint,
               Committed numeric, Paid numeric, Balance numeric) language sql as $$
    select c.CourseName, b.Branch, y.YearName, count(distinct st.StudentId), sum(d.Amount + d.RAmount), sum(d.Paid + d.GovtPaid),
           sum(d.Amount + d.RAmount - d.Paid - d.GovtPaid)
    from vwStudentFeeDues d
    join tblStudents st on st.StudentId=d.StudentId join tblCourses c on c.CourseId=st.CourseId
    join tblBranches b on b.BranchId=st.BranchId join tblYears y on y.YearId=d.YearId
    where (pCourse in ('', '0') or st.CourseId::text=pCourse) and (pBranch in ('', '0') or st.BranchId::text=pBranch)
      and st.Batch + d.YearId - 1=pAsyr::integer
    group by c.CourseId, c.CourseName, b.Branch, d.YearId, y.YearName order by c.CourseName, b.Branch, d.YearId
$$;

create function PRS_GroupDue_report_ByCourse(pCourse text, pBranch text, pAsyr text)
returns table (CourseName varchar, NoOfStudents numeric, Committed numeric, Paid numeric, Balance numeric) language sql as $$
    select CourseName, sum(NoOfStudents), sum(Committed), sum(Paid), sum(Balance)
    from PRS_GroupDue_report_ByCourseBranchYear(pCourse, pBranch, pAsyr) group by CourseName order by CourseName
$$;


-- ===== setstudentfee, feeadjustments, managementstudents, Rptfeeadjustments =====
-- A fee as first set (Amount is what the student pays after concessions and adjustments), the
-- academic year it is set for, and whether it is set for a year the student repeats.
alter table tblStudentFees add column ActualAmount numeric(12,2);
alter table tblStudentFees add column AcadamicYear integer;
alter table tblStudentFees add column IsDetained boolean not null default false;

-- Each change of a student's fee (tblStudentFees.SlNo): C concession, A adjustment; who made it and when.
create table tblFeeAdjustments (
    AdjustmentId   serial primary key,
    SlNo           integer not null,
    AdjustedAmount numeric(12,2) not null,
    AdjustmentType char(1) not null,
    Remarks        varchar(200),
    ModifiedBy     smallint,
    ModifiedDate   timestamp not null
);

-- Fees set (I) and deleted (D) for a student, by whom and when.
create table tblStudentFeeTransactions (
    StudentId       integer not null references tblStudents,
    FeeTypeId       integer not null references tblFeeTypes,
    YearId          smallint not null references tblYears,
    TransactionType char(1) not null,
    TransactionBy   smallint,
    TransactionDate timestamp not null
);

-- ===== oldreceipt, StaffFeeCollection, certificate, rptfeecollection =====

-- The names the reports show for the payment methods the counter stores in tblReceipts.PayMethod.
create table tblPayMethods (
    PayMethod     varchar(2) primary key,
    PayMethodName varchar(20) not null
);
insert into tblPayMethods values ('CA', 'Cash'), ('DD', 'DD'), ('CH', 'Cheque'), ('CN', 'Challan'),
    ('CR', 'Card'), ('OE', 'On-Line'), ('UP', 'UPI');

-- Receipt books: the receipt numbers an officer (college) has for an academic year.
create table tblReceiptBooks (
    OfficerId integer not null,
    YearId    integer not null,
    FromNo    integer not null,
    ToNo      integer not null,
    primary key (OfficerId, YearId)
);

-- Fees paid for certificates (a one-letter certificate code).
create table tblCertificateReceipts (
    SerialNo    serial primary key,
    StudentId   integer not null references tblStudents,
    Certificate char(1) not null,
    DOP         date not null,
    Amount      numeric(12,2) not null,
    Remarks     varchar(200)
);
