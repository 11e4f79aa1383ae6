-- Flow run: last-handler records, archives (idempotent). RF_Form as the form part defines it, for the step forms the engine opens.
CREATE TABLE IF NOT EXISTS RF_FlowReceive (
  Id char(36) NOT NULL PRIMARY KEY,
  FlowId char(36) NOT NULL,
  StepId char(36) NOT NULL,
  SenderId char(36) NOT NULL,
  SendTime datetime NOT NULL,
  Members text NULL,
  KEY IX_FlowReceive_Step (FlowId, StepId, SenderId)
);

CREATE TABLE IF NOT EXISTS RF_FlowArchive (
  Id char(36) NOT NULL PRIMARY KEY,
  FlowId char(36) NOT NULL,
  FlowName varchar(200) NULL,
  StepId char(36) NOT NULL,
  StepName varchar(200) NULL,
  TaskId char(36) NOT NULL,
  InstanceId varchar(100) NULL,
  Title varchar(500) NULL,
  UserId varchar(100) NULL,
  UserName varchar(100) NULL,
  Comments longtext NULL,
  DataJson longtext NULL,
  FormHtml longtext NULL,
  WriteTime datetime NOT NULL
);

-- The seeded flow buttons run the flow page's functions (common.js); only buttons without a script get one
-- (and the completed button's script of the name that FlowRun/Execute's top.flowCompleted hook met is renamed).
UPDATE RF_FlowButton SET Script='flowSend(a);' WHERE Id='F1000000-0000-4000-8000-000000000001' AND (Script IS NULL OR Script='');
UPDATE RF_FlowButton SET Script='flowSave(a);' WHERE Id='F1000000-0000-4000-8000-000000000002' AND (Script IS NULL OR Script='');
UPDATE RF_FlowButton SET Script='flowBack(a);' WHERE Id='F1000000-0000-4000-8000-000000000003' AND (Script IS NULL OR Script='');
UPDATE RF_FlowButton SET Script='flowFinish(a);' WHERE Id='F1000000-0000-4000-8000-000000000004' AND (Script IS NULL OR Script='' OR Script='flowCompleted(a);');
