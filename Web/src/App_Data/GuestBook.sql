CREATE TABLE GuestBook (
    Id uniqueidentifier NOT NULL PRIMARY KEY,
    UserName nvarchar(50) NOT NULL,
    Message nvarchar(1000) NOT NULL,
    PostTime datetime NOT NULL,
    IsReplied bit NOT NULL DEFAULT 0,
    Reply nvarchar(1000) NULL
);
