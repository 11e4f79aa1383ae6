-- Internal mail, documents and file sharing (idempotent).
CREATE TABLE IF NOT EXISTS RF_MailOutBox (
  Id char(36) NOT NULL PRIMARY KEY,
  UserId char(36) NOT NULL,
  Subject varchar(500) NOT NULL,
  SubjectColor varchar(50) NULL,
  ReceiveUsers text NULL,
  CarbonCopy text NULL,
  SecretCopy text NULL,
  SendDateTime datetime NOT NULL,
  ContentsId char(36) NOT NULL,
  Status int NOT NULL DEFAULT 0,
  KEY IX_MailOutBox_UserId (UserId)
);

CREATE TABLE IF NOT EXISTS RF_MailContent (
  Id char(36) NOT NULL PRIMARY KEY,
  Contents longtext NULL,
  Files text NULL
);

ALTER TABLE RF_MailInBox ADD COLUMN IF NOT EXISTS OutBoxId char(36) NULL;
ALTER TABLE RF_MailInBox ADD COLUMN IF NOT EXISTS ContentsId char(36) NULL;
ALTER TABLE RF_MailInBox ADD COLUMN IF NOT EXISTS SendUserId char(36) NULL;
ALTER TABLE RF_MailInBox ADD COLUMN IF NOT EXISTS Subject varchar(500) NULL;
ALTER TABLE RF_MailInBox ADD COLUMN IF NOT EXISTS SubjectColor varchar(50) NULL;
ALTER TABLE RF_MailInBox ADD COLUMN IF NOT EXISTS SendDateTime datetime NULL;
ALTER TABLE RF_MailInBox ADD COLUMN IF NOT EXISTS MailType int NOT NULL DEFAULT 1;
ALTER TABLE RF_MailInBox ADD COLUMN IF NOT EXISTS ReadDateTime datetime NULL;

CREATE TABLE IF NOT EXISTS RF_MailDeletedBox (
  Id char(36) NOT NULL PRIMARY KEY,
  UserId char(36) NOT NULL,
  IsRead int NOT NULL DEFAULT 0,
  OutBoxId char(36) NULL,
  ContentsId char(36) NULL,
  SendUserId char(36) NULL,
  Subject varchar(500) NULL,
  SubjectColor varchar(50) NULL,
  SendDateTime datetime NULL,
  MailType int NOT NULL DEFAULT 1,
  ReadDateTime datetime NULL,
  KEY IX_MailDeletedBox_UserId (UserId)
);

CREATE TABLE IF NOT EXISTS RF_DocDir (
  Id char(36) NOT NULL PRIMARY KEY,
  ParentId char(36) NOT NULL,
  Name varchar(200) NOT NULL,
  ReadUsers text NULL,
  PublishUsers text NULL,
  ManageUsers text NULL,
  Sort int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS RF_Doc (
  Id char(36) NOT NULL PRIMARY KEY,
  DirId char(36) NOT NULL,
  DirName varchar(200) NULL,
  Title varchar(500) NOT NULL,
  Source varchar(200) NULL,
  Contents longtext NULL,
  Files text NULL,
  WriteTime datetime NOT NULL,
  WriteUserID char(36) NOT NULL,
  WriteUserName varchar(100) NULL,
  EditTime datetime NULL,
  EditUserID char(36) NULL,
  EditUserName varchar(100) NULL,
  ReadUsers text NULL,
  ReadCount int NOT NULL DEFAULT 0,
  DocRank int NOT NULL DEFAULT 0,
  KEY IX_Doc_DirId (DirId)
);

CREATE TABLE IF NOT EXISTS RF_DocUser (
  DocId char(36) NOT NULL,
  UserId char(36) NOT NULL,
  IsRead int NOT NULL DEFAULT 0,
  ReadTime datetime NULL,
  PRIMARY KEY (DocId, UserId)
);

CREATE TABLE IF NOT EXISTS RF_UserFileShare (
  FileId varchar(1000) NOT NULL,
  FileName varchar(500) NOT NULL,
  UserId char(36) NOT NULL,
  ShareUserId char(36) NOT NULL,
  ShareDate datetime NOT NULL,
  ExpireDate datetime NOT NULL,
  IsView int NOT NULL DEFAULT 0,
  KEY IX_UserFileShare_UserId (UserId),
  KEY IX_UserFileShare_ShareUserId (ShareUserId)
);

-- Document root (managed by the administrator, read by everyone) and the document ranks.
INSERT IGNORE INTO RF_DocDir(Id,ParentId,Name,ReadUsers,PublishUsers,ManageUsers,Sort) VALUES('D0C00000-0000-4000-8000-000000000001','00000000-0000-0000-0000-000000000000','文档中心','04F12BEB-D99D-43DF-AC9A-3042957D6BDA','u_EB03262C-AB60-4BC6-A4C0-96E66A4229FE','u_EB03262C-AB60-4BC6-A4C0-96E66A4229FE','0');
