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

CREATE TABLE IF NOT EXISTS RF_WorkDate (
  WorkDay date NOT NULL PRIMARY KEY,
  IsWork int NOT NULL DEFAULT 1
);

-- Dictionary items the organisation and app library pages read by code
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Code,Sort,Status) VALUES('B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B4001','B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A01','应用打开方式','system_appopenmodel','40','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Code,Value,Sort,Status) VALUES('B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B4002','B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B4001','默认',NULL,'0','5','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Code,Value,Sort,Status) VALUES('B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B4003','B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B4001','弹出层',NULL,'1','10','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Code,Value,Sort,Status) VALUES('B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B4004','B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B4001','新窗口',NULL,'2','15','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Code,Sort,Status) VALUES('B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B4010','B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A01','组织工作角色','Organize_Work_Role','45','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Code,Sort,Status) VALUES('B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B4011','B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B4010','分管领导',NULL,'5','0');

-- Reusable buttons
INSERT IGNORE INTO RF_SystemButton(Id,Name,Name_en,Events,Ico,Sort) VALUES('D1000000-0000-4000-8000-000000000001','添加','Add','add();','fa-plus','5');
INSERT IGNORE INTO RF_SystemButton(Id,Name,Name_en,Events,Ico,Sort) VALUES('D1000000-0000-4000-8000-000000000002','删除','Delete','del();','fa-remove','10');
