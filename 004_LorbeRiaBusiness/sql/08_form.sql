-- Form designer: forms, the connections their tables and options come from, the form-type dictionary root. Idempotent.
CREATE TABLE IF NOT EXISTS RF_Form (
  Id char(36) NOT NULL PRIMARY KEY,
  Name varchar(200) NOT NULL,
  FormType char(36) NOT NULL,
  ManageUser text NULL,
  CreateUserId char(36) NOT NULL,
  CreateUserName varchar(100) NULL,
  CreateDate datetime NOT NULL,
  EditDate datetime NOT NULL,
  Html longtext NULL,
  RunHtml longtext NULL,
  attribute longtext NULL,
  EventJSON longtext NULL,
  SubtableJSON longtext NULL,
  Status int NOT NULL DEFAULT 0
);

INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Code,Sort,Status) VALUES('B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A08','B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A02','表单分类','system_applibrarytype_form','15','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Code,Sort,Status) VALUES('B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A09','B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A08','办公表单','','5','0');
