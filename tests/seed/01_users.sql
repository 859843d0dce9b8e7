insert into tblUsers (UserCode, UserName, Password, LevelId) values
    ('clerk1', 'Fee Clerk', 'clerk1pw', 2);
