-- LorbeRia schema (MariaDB). Idempotent: every table is created only when missing.
CREATE TABLE IF NOT EXISTS RF_User (
  Id char(36) NOT NULL PRIMARY KEY,
  Name varchar(100) NOT NULL,
  Account varchar(100) NOT NULL UNIQUE,
  Password varchar(100) NOT NULL,
  Sex int NOT NULL DEFAULT 0,
  Status int NOT NULL DEFAULT 0,
  HeadImg varchar(500) NULL,
  Mobile varchar(50) NULL,
  Tel varchar(50) NULL,
  WeiXin varchar(50) NULL,
  Email varchar(100) NULL,
  Fax varchar(50) NULL,
  QQ varchar(50) NULL,
  OtherTel varchar(100) NULL,
  Note text NULL
);

CREATE TABLE IF NOT EXISTS RF_Organize (
  Id char(36) NOT NULL PRIMARY KEY,
  ParentId char(36) NOT NULL,
  Name varchar(200) NOT NULL,
  Type int NOT NULL DEFAULT 1,
  Status int NOT NULL DEFAULT 0,
  Sort int NOT NULL DEFAULT 0,
  IntId int NOT NULL DEFAULT 0,
  Leader text NULL,
  ChargeLeader text NULL,
  WorkRole text NULL,
  Note text NULL
);

CREATE TABLE IF NOT EXISTS RF_OrganizeUser (
  Id char(36) NOT NULL PRIMARY KEY,
  OrganizeId char(36) NOT NULL,
  UserId char(36) NOT NULL,
  IsMain int NOT NULL DEFAULT 1,
  Sort int NOT NULL DEFAULT 0,
  KEY IX_OrganizeUser_UserId (UserId)
);

CREATE TABLE IF NOT EXISTS RF_Dictionary (
  Id char(36) NOT NULL PRIMARY KEY,
  ParentId char(36) NOT NULL,
  Title varchar(200) NOT NULL,
  Title_en varchar(200) NULL,
  Title_zh varchar(200) NULL,
  Code varchar(100) NULL,
  Value text NULL,
  Note text NULL,
  Other text NULL,
  Sort int NOT NULL DEFAULT 0,
  Status int NOT NULL DEFAULT 0,
  KEY IX_Dictionary_ParentId (ParentId)
);

CREATE TABLE IF NOT EXISTS RF_AppLibrary (
  Id char(36) NOT NULL PRIMARY KEY,
  Title varchar(200) NOT NULL,
  Title_en varchar(200) NULL,
  Title_zh varchar(200) NULL,
  Address varchar(500) NOT NULL,
  Type char(36) NOT NULL,
  OpenMode int NOT NULL DEFAULT 0,
  Width int NULL,
  Height int NULL,
  Note text NULL,
  Code varchar(100) NULL
);

CREATE TABLE IF NOT EXISTS RF_AppLibraryButton (
  Id char(36) NOT NULL PRIMARY KEY,
  AppLibraryId char(36) NOT NULL,
  ButtonId char(36) NULL,
  Name varchar(100) NOT NULL,
  Events text NULL,
  Ico varchar(100) NULL,
  Address varchar(500) NULL,
  ShowType int NOT NULL DEFAULT 0,
  Sort int NOT NULL DEFAULT 0,
  IsValidateShow int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS RF_Menu (
  Id char(36) NOT NULL PRIMARY KEY,
  ParentId char(36) NOT NULL,
  AppLibraryId char(36) NULL,
  Title varchar(200) NOT NULL,
  Title_en varchar(200) NULL,
  Title_zh varchar(200) NULL,
  Ico varchar(100) NULL,
  IcoColor varchar(50) NULL,
  Sort int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS RF_MenuUser (
  Id char(36) NOT NULL PRIMARY KEY,
  MenuId char(36) NOT NULL,
  Organizes text NOT NULL,
  Users longtext NULL,
  Buttons text NULL,
  Params text NULL
);

CREATE TABLE IF NOT EXISTS RF_Log (
  Id char(36) NOT NULL PRIMARY KEY,
  Title varchar(1000) NOT NULL,
  Type varchar(50) NOT NULL,
  WriteTime datetime(3) NOT NULL,
  UserId char(36) NULL,
  UserName varchar(100) NULL,
  IPAddress varchar(100) NULL,
  Referer text NULL,
  URL text NULL,
  BrowseAgent text NULL,
  Contents longtext NULL,
  Others text NULL,
  OldContents longtext NULL,
  NewContents longtext NULL,
  KEY IX_Log_WriteTime (WriteTime)
);

CREATE TABLE IF NOT EXISTS RF_FlowApiSystem (
  Id char(36) NOT NULL PRIMARY KEY,
  Name varchar(200) NOT NULL,
  SystemCode varchar(100) NOT NULL UNIQUE,
  SystemIP varchar(200) NULL,
  Note text NULL,
  Sort int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS RF_Flow (
  Id char(36) NOT NULL PRIMARY KEY,
  Name varchar(200) NOT NULL,
  FlowType char(36) NULL,
  Status int NOT NULL DEFAULT 0,
  CreateDate datetime NULL,
  CreateUser char(36) NULL,
  DesignerJSON longtext NULL,
  RunJSON longtext NULL,
  SystemId char(36) NULL,
  Note text NULL
);

CREATE TABLE IF NOT EXISTS RF_MailInBox (
  Id char(36) NOT NULL PRIMARY KEY,
  UserId char(36) NOT NULL,
  IsRead int NOT NULL DEFAULT 0
);

-- Test tables used by the test controllers and the sample forms
CREATE TABLE IF NOT EXISTS RF_Test (
  Id char(36) NOT NULL PRIMARY KEY,
  f1 text NULL,
  f2 text NULL,
  f3 text NULL,
  f4 text NULL,
  f11 text NULL,
  f16 int NULL
);

CREATE TABLE IF NOT EXISTS RF_Test1 (
  Id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Title varchar(200) NULL,
  F1 varchar(200) NULL,
  F2 varchar(200) NULL,
  F3 varchar(200) NULL,
  F4 varchar(200) NULL
);
