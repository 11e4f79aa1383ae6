-- Messages and votes (MariaDB). Idempotent: tables are created only when missing, rows inserted only when missing.
CREATE TABLE IF NOT EXISTS RF_Message (
  Id char(36) NOT NULL PRIMARY KEY,
  Contents longtext NOT NULL,
  ReceiverIdString text NOT NULL,
  SenderId char(36) NULL,
  SenderName varchar(100) NULL,
  SendType varchar(50) NOT NULL,
  SendTime datetime NOT NULL,
  Type int NOT NULL DEFAULT 0,
  Files text NULL,
  KEY IX_Message_SenderId (SenderId)
);

CREATE TABLE IF NOT EXISTS RF_MessageUser (
  MessageId char(36) NOT NULL,
  UserId char(36) NOT NULL,
  IsRead int NOT NULL DEFAULT 0,
  ReadTime datetime NULL,
  PRIMARY KEY (MessageId, UserId),
  KEY IX_MessageUser_UserId (UserId)
);

CREATE TABLE IF NOT EXISTS RF_Vote (
  Id char(36) NOT NULL PRIMARY KEY,
  Topic varchar(500) NOT NULL,
  PartakeUsers longtext NULL,
  ResultViewUsers longtext NULL,
  EndTime datetime NOT NULL,
  Anonymous int NOT NULL DEFAULT 0,
  Note text NULL,
  CreateTime datetime NOT NULL,
  CreateUserId char(36) NOT NULL,
  Status int NOT NULL DEFAULT 0,
  PublishTime datetime NULL,
  KEY IX_Vote_CreateUserId (CreateUserId)
);

CREATE TABLE IF NOT EXISTS RF_VoteItem (
  Id char(36) NOT NULL PRIMARY KEY,
  VoteId char(36) NOT NULL,
  ItemTitle varchar(1000) NOT NULL,
  SelectModel int NOT NULL DEFAULT 0,
  Sort int NOT NULL DEFAULT 0,
  KEY IX_VoteItem_VoteId (VoteId)
);

CREATE TABLE IF NOT EXISTS RF_VoteItemOption (
  Id char(36) NOT NULL PRIMARY KEY,
  VoteId char(36) NOT NULL,
  ItemId char(36) NOT NULL,
  OptionTitle varchar(1000) NOT NULL,
  IsInput int NOT NULL DEFAULT 0,
  InputStyle varchar(500) NULL,
  Sort int NOT NULL DEFAULT 0,
  KEY IX_VoteItemOption_VoteId (VoteId)
);

CREATE TABLE IF NOT EXISTS RF_VoteResult (
  Id char(36) NOT NULL PRIMARY KEY,
  VoteId char(36) NOT NULL,
  ItemId char(36) NOT NULL,
  OptionId char(36) NOT NULL,
  UserId char(36) NOT NULL,
  OptionOther text NULL,
  KEY IX_VoteResult_VoteId (VoteId)
);

CREATE TABLE IF NOT EXISTS RF_VotePartakeUser (
  Id char(36) NOT NULL PRIMARY KEY,
  VoteId char(36) NOT NULL,
  UserId char(36) NOT NULL,
  UserName varchar(100) NULL,
  UserOrganize varchar(1000) NULL,
  SubmitTime datetime NULL,
  KEY IX_VotePartakeUser_VoteId (VoteId)
);

-- mobile numbers of the demo accounts, for SMS sending
UPDATE RF_User SET Mobile='13800000001' WHERE Id='EB03262C-AB60-4BC6-A4C0-96E66A4229FE' AND (Mobile IS NULL OR Mobile='');
UPDATE RF_User SET Mobile='13800000002' WHERE Id='143164FC-054E-4C3A-BF39-4CFD86019149' AND (Mobile IS NULL OR Mobile='');
