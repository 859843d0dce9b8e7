-- The fee-payments module's tables (PostgreSQL). Loaded into a new database by start.sh and test.sh.

-- Staff (LevelId set) and students (LevelId null, UserCode = roll number) who log in.
create table tblUsers (
    UserId   smallserial primary key,
    UserCode varchar(30) not null unique,
    UserName varchar(100) not null,
    Password varchar(100) not null,
    LevelId  smallint
);
