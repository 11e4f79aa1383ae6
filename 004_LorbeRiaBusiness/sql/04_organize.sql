-- Organisation, work groups, system buttons, shortcuts, work days (idempotent).
CREATE TABLE IF NOT EXISTS RF_WorkGroup (
  Id char(36) NOT NULL PRIMARY KEY,
  Name varchar(200) NOT NULL,
  Members text NULL,
  Sort int NOT NULL DEFAULT 0,
  IntId int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS RF_SystemButton (
  Id char(36) NOT NULL PRIMARY KEY,
  Name varchar(100) NOT NULL,
  Name_en varchar(100) NULL,
  Name_zh varchar(100) NULL,
  Events text NULL,
  Ico varchar(100) NULL,
  Note text NULL,
  Sort int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS RF_UserShortcut (
  Id char(36) NOT NULL PRIMARY KEY,
  MenuId char(36) NOT NULL,
  UserId char(36) NOT NULL,
  Sort int NOT NULL DEFAULT 0,
  KEY IX_UserShortcut_UserId (UserId)
);

-- Reusable buttons
INSERT IGNORE INTO RF_SystemButton(Id,Name,Name_en,Events,Ico,Sort) VALUES('D1000000-0000-4000-8000-000000000001','添加','Add','add();','fa-plus','5');
