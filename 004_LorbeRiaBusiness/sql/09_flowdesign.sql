-- Flow design: buttons, common comments, entrusts, dynamic steps, tasks, database connections (idempotent).
CREATE TABLE IF NOT EXISTS RF_FlowButton (
  Id char(36) NOT NULL PRIMARY KEY,
  Title varchar(100) NOT NULL,
  Title_en varchar(100) NULL,
  Title_zh varchar(100) NULL,
  Ico varchar(100) NULL,
  Script text NULL,
  Note text NULL,
  Note_en text NULL,
  Note_zh text NULL,
  Sort int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS RF_FlowComment (
  Id char(36) NOT NULL PRIMARY KEY,
  UserId char(36) NOT NULL,
  Comments text NOT NULL,
  AddType int NOT NULL DEFAULT 0,
  Sort int NOT NULL DEFAULT 0,
  KEY IX_FlowComment_UserId (UserId)
);

CREATE TABLE IF NOT EXISTS RF_FlowEntrust (
  Id char(36) NOT NULL PRIMARY KEY,
  UserId char(36) NOT NULL,
  ToUserId text NOT NULL,
  FlowId char(36) NULL,
  StartTime datetime NOT NULL,
  EndTime datetime NOT NULL,
  WriteTime datetime NOT NULL,
  Note text NULL
);

CREATE TABLE IF NOT EXISTS RF_FlowDynamic (
  StepId char(36) NOT NULL,
  GroupId char(36) NOT NULL,
  FlowJSON longtext NULL,
  PRIMARY KEY (StepId, GroupId)
);

CREATE TABLE IF NOT EXISTS RF_FlowTask (
  Id char(36) NOT NULL PRIMARY KEY,
  PrevId char(36) NULL,
  PrevStepId char(36) NULL,
  FlowId char(36) NOT NULL,
  FlowName varchar(200) NULL,
  StepId char(36) NULL,
  StepName varchar(200) NULL,
  InstanceId varchar(100) NULL,
  GroupId char(36) NOT NULL,
  TaskType int NOT NULL DEFAULT 0,
  Title varchar(500) NULL,
  SenderId char(36) NULL,
  SenderName varchar(100) NULL,
  ReceiveId char(36) NULL,
  ReceiveName varchar(100) NULL,
  ReceiveOrganizeId char(36) NULL,
  ReceiveTime datetime NULL,
  OpenTime datetime NULL,
  CompletedTime datetime NULL,
  CompletedTime1 datetime NULL,
  Comments text NULL,
  IsSign int NOT NULL DEFAULT 0,
  Status int NOT NULL DEFAULT 0,
  ExecuteType int NOT NULL DEFAULT 0,
  OtherType int NOT NULL DEFAULT 0,
  EntrustUserId char(36) NULL,
  BeforeStepId char(36) NULL,
  SubFlowGroupId text NULL,
  NextStepsHandle text NULL,
  Attachment text NULL,
  Note text NULL,
  Sort int NOT NULL DEFAULT 0,
  KEY IX_FlowTask_GroupId (GroupId),
  KEY IX_FlowTask_FlowId (FlowId)
);

-- The system database itself as a user-defined connection (the sample flow's table lives there).
INSERT IGNORE INTO RF_DbConnection(Id,Name,ConnType,ConnString,Sort) VALUES('F0000000-0000-4000-8000-000000000001','系统数据库','MySql',CONCAT('Server=127.0.0.1;Port=3306;Database=',DATABASE(),';User ID=lorberia;Password=lorberia;CharacterSet=utf8mb4'),'5');

INSERT IGNORE INTO RF_FlowButton(Id,Title,Title_en,Ico,Note,Sort) VALUES('F1000000-0000-4000-8000-000000000001','发送','Send','fa-send','发送到下一步','5');
INSERT IGNORE INTO RF_FlowButton(Id,Title,Title_en,Ico,Note,Sort) VALUES('F1000000-0000-4000-8000-000000000002','保存','Save','fa-save','保存表单数据','10');
INSERT IGNORE INTO RF_FlowButton(Id,Title,Title_en,Ico,Note,Sort) VALUES('F1000000-0000-4000-8000-000000000003','退回','Back','fa-mail-reply','退回到上一步','15');
INSERT IGNORE INTO RF_FlowButton(Id,Title,Title_en,Ico,Note,Sort) VALUES('F1000000-0000-4000-8000-000000000004','完成','Completed','fa-check','完成流程','20');

INSERT IGNORE INTO RF_FlowComment(Id,UserId,Comments,AddType,Sort) VALUES('F2000000-0000-4000-8000-000000000001','00000000-0000-0000-0000-000000000000','同意','1','5');
INSERT IGNORE INTO RF_FlowComment(Id,UserId,Comments,AddType,Sort) VALUES('F2000000-0000-4000-8000-000000000002','00000000-0000-0000-0000-000000000000','不同意','1','10');

-- Work roles for step handlers (dictionary code Organize_Work_Role).

-- Sample published flow (two steps, one line; main table RF_Test on the connection above) and its app-library entry (code = flow id).
INSERT IGNORE INTO RF_Flow(Id,Name,FlowType,Status,CreateDate,CreateUser,DesignerJSON,RunJSON,SystemId,Note) VALUES('F9000000-0000-4000-8000-000000000001','示例请示流程','B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A04',1,'2026-12-18 00:00:00','EB03262C-AB60-4BC6-A4C0-96E66A4229FE','{"id":"F9000000-0000-4000-8000-000000000001","name":"示例请示流程","type":"B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A04","manager":"u_eb03262c-ab60-4bc6-a4c0-96e66a4229fe","instanceManager":"u_eb03262c-ab60-4bc6-a4c0-96e66a4229fe","note":"两步一线的示例流程","debug":0,"databases":[{"link":"F0000000-0000-4000-8000-000000000001","table":"RF_Test","primaryKey":"Id"}],"steps":[{"id":"F9100000-0000-4000-8000-000000000001","name":"填写请示","type":"normal","note":"","signatureType":0,"archives":0,"stepBase":{"flowType":0,"handlerType":"0","defaultHandler":"","autoConfirm":0},"stepForm":{"id":"00000000-0000-0000-0000-000000000000","name":"","mobileId":"00000000-0000-0000-0000-000000000000"},"stepEvent":{"submitBefore":""},"stepButtons":[{"id":"F1000000-0000-4000-8000-000000000001","showTitle":"发送","note":"","sort":5},{"id":"F1000000-0000-4000-8000-000000000002","showTitle":"保存","note":"","sort":10}],"stepFieldStatuses":[{"field":"F0000000-0000-4000-8000-000000000001.RF_Test.f1","status":0,"check":0}]},{"id":"F9100000-0000-4000-8000-000000000002","name":"领导审批","type":"normal","note":"","signatureType":1,"archives":1,"stepBase":{"flowType":0,"handlerType":"0","defaultHandler":"u_eb03262c-ab60-4bc6-a4c0-96e66a4229fe","autoConfirm":0},"stepForm":{"id":"00000000-0000-0000-0000-000000000000","name":"","mobileId":"00000000-0000-0000-0000-000000000000"},"stepButtons":[{"id":"F1000000-0000-4000-8000-000000000004","showTitle":"完成","note":"","sort":5},{"id":"F1000000-0000-4000-8000-000000000003","showTitle":"退回","note":"","sort":10}]}],"lines":[{"id":"F9200000-0000-4000-8000-000000000001","from":"F9100000-0000-4000-8000-000000000001","to":"F9100000-0000-4000-8000-000000000002","text":"","sql":"","customMethod":"","judagType":"0","organize":[]}]}','{"Id":"f9000000-0000-4000-8000-000000000001","Steps":[{"Id":"f9100000-0000-4000-8000-000000000001","StepBase":{"DefaultHandler":"","FlowType":0,"AutoConfirm":0,"HandlerType":"0","SelectRange":null,"SelectRangeForDefaultHandler":0,"RunSelect":0,"SelectQuantity":0,"ConcurrentModel":0,"HanlderModelGroup":0,"LastHadler":0},"Name":"填写请示","Note":"","Type":"normal","RunDefaultMembers":null,"SignatureType":0,"Attachment":0,"Archives":0,"Dynamic":0,"SendSetWorkTime":0,"CommentDisplay":null,"StepForm":{"Id":"00000000-0000-0000-0000-000000000000","Name":"","MobileId":"00000000-0000-0000-0000-000000000000","MobileName":null},"StepEvent":{"SubmitBefore":"","BackBefore":null,"BackAfter":null,"BackPassAfter":null},"StepButtons":[{"Id":"f1000000-0000-4000-8000-000000000001","ShowTitle":"发送","Note":"","Sort":5},{"Id":"f1000000-0000-4000-8000-000000000002","ShowTitle":"保存","Note":"","Sort":10}],"StepFieldStatuses":[{"Field":"F0000000-0000-4000-8000-000000000001.RF_Test.f1","Status":0,"Check":0}],"StepSubFlow":{"SubFlowId":"00000000-0000-0000-0000-000000000000","SubFlowStrategy":0,"TaskType":0,"SubFlowActiveBefore":null,"SubFlowCompletedAfter":null}},{"Id":"f9100000-0000-4000-8000-000000000002","StepBase":{"DefaultHandler":"u_eb03262c-ab60-4bc6-a4c0-96e66a4229fe","FlowType":0,"AutoConfirm":0,"HandlerType":"0","SelectRange":null,"SelectRangeForDefaultHandler":0,"RunSelect":0,"SelectQuantity":0,"ConcurrentModel":0,"HanlderModelGroup":0,"LastHadler":0},"Name":"领导审批","Note":"","Type":"normal","RunDefaultMembers":null,"SignatureType":1,"Attachment":0,"Archives":1,"Dynamic":0,"SendSetWorkTime":0,"CommentDisplay":null,"StepForm":{"Id":"00000000-0000-0000-0000-000000000000","Name":"","MobileId":"00000000-0000-0000-0000-000000000000","MobileName":null},"StepEvent":{"SubmitBefore":null,"BackBefore":null,"BackAfter":null,"BackPassAfter":null},"StepButtons":[{"Id":"f1000000-0000-4000-8000-000000000004","ShowTitle":"完成","Note":"","Sort":5},{"Id":"f1000000-0000-4000-8000-000000000003","ShowTitle":"退回","Note":"","Sort":10}],"StepFieldStatuses":[],"StepSubFlow":{"SubFlowId":"00000000-0000-0000-0000-000000000000","SubFlowStrategy":0,"TaskType":0,"SubFlowActiveBefore":null,"SubFlowCompletedAfter":null}}],"Name":"示例请示流程","Type":"b2ec6e1a-4a3b-4c2a-9d0a-1f0c2c3b2a04","Manager":"u_eb03262c-ab60-4bc6-a4c0-96e66a4229fe","InstanceManager":"u_eb03262c-ab60-4bc6-a4c0-96e66a4229fe","Note":"两步一线的示例流程","Ico":null,"Color":null,"Status":1,"Debug":0,"DebugUserIds":null,"SystemId":null,"FirstStepId":"f9100000-0000-4000-8000-000000000001","Databases":[{"Link":"f0000000-0000-4000-8000-000000000001","Table":"RF_Test","PrimaryKey":"Id"}],"Lines":[{"Id":"f9200000-0000-4000-8000-000000000001","From":"f9100000-0000-4000-8000-000000000001","To":"f9100000-0000-4000-8000-000000000002","Text":"","Sql":"","CustomMethod":"","JudagType":"0","Organize":[]}]}',NULL,'两步一线的示例流程');
INSERT IGNORE INTO RF_AppLibrary(Id,Title,Address,Type,OpenMode,Code) VALUES('F9300000-0000-4000-8000-000000000001','示例请示流程','/LorbeRiaCore/FlowRun/Index?flowid=f9000000-0000-4000-8000-000000000001','B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A04','0','f9000000-0000-4000-8000-000000000001');
