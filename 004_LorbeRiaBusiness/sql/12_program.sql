-- Program designer: designed list programs and their details, data connections, forms, system buttons (MariaDB).
-- Idempotent: tables are created only when missing, seed rows are inserted only when missing.
CREATE TABLE IF NOT EXISTS RF_Program (
  Id char(36) NOT NULL PRIMARY KEY,
  Name varchar(200) NOT NULL,
  Type char(36) NOT NULL,
  ConnId char(36) NOT NULL,
  SqlString longtext NULL,
  IsAdd int NOT NULL DEFAULT 0,
  FormId varchar(50) NULL,
  EditModel int NOT NULL DEFAULT 1,
  Width varchar(50) NULL,
  Height varchar(50) NULL,
  ButtonLocation int NOT NULL DEFAULT 0,
  IsPager int NOT NULL DEFAULT 1,
  SelectColumn int NOT NULL DEFAULT 0,
  RowNumber int NOT NULL DEFAULT 0,
  ClientScript longtext NULL,
  ExportHeaderText varchar(500) NULL,
  ExportFileName varchar(500) NULL,
  ExportTemplate varchar(500) NULL,
  TableHead longtext NULL,
  DefaultSort varchar(500) NULL,
  EditEvents varchar(500) NULL,
  TableWidth varchar(50) NULL,
  TableHeight varchar(50) NULL,
  TableStyle varchar(500) NULL,
  GroupHeaders text NULL,
  InDataNumberFiledName varchar(200) NULL,
  CreateTime datetime NOT NULL,
  CreateUserId char(36) NOT NULL,
  Status int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS RF_ProgramField (
  Id char(36) NOT NULL PRIMARY KEY,
  ProgramId char(36) NOT NULL,
  Field varchar(200) NULL,
  ShowTitle varchar(200) NULL,
  ShowType int NOT NULL DEFAULT 0,
  ShowFormat varchar(200) NULL,
  CustomString text NULL,
  Align varchar(50) NULL,
  Width varchar(50) NULL,
  IsSort varchar(200) NULL,
  IsDefaultSort int NOT NULL DEFAULT 0,
  Sort int NOT NULL DEFAULT 0,
  IsShow int NOT NULL DEFAULT 1,
  ShowMember varchar(500) NULL,
  ShowMemberIsUncheck int NOT NULL DEFAULT 0,
  KEY IX_ProgramField_ProgramId (ProgramId)
);

CREATE TABLE IF NOT EXISTS RF_ProgramQuery (
  Id char(36) NOT NULL PRIMARY KEY,
  ProgramId char(36) NOT NULL,
  Field varchar(200) NOT NULL,
  ShowTitle varchar(200) NULL,
  Operators varchar(50) NULL,
  ControlName varchar(200) NULL,
  InputType int NOT NULL DEFAULT 0,
  ShowStyle varchar(500) NULL,
  Sort int NOT NULL DEFAULT 0,
  DataSource int NOT NULL DEFAULT 0,
  DataSourceString text NULL,
  DictValue varchar(200) NULL,
  ConnId varchar(50) NULL,
  IsQueryUsers int NOT NULL DEFAULT 0,
  OrgAttribute text NULL,
  KEY IX_ProgramQuery_ProgramId (ProgramId)
);

CREATE TABLE IF NOT EXISTS RF_ProgramButton (
  Id char(36) NOT NULL PRIMARY KEY,
  ProgramId char(36) NOT NULL,
  ButtonId char(36) NULL,
  ButtonName varchar(200) NULL,
  ClientScript text NULL,
  Ico varchar(100) NULL,
  ShowType int NOT NULL DEFAULT 1,
  IsValidateShow int NOT NULL DEFAULT 0,
  Sort int NOT NULL DEFAULT 0,
  Note text NULL,
  HideCondition text NULL,
  KEY IX_ProgramButton_ProgramId (ProgramId)
);

CREATE TABLE IF NOT EXISTS RF_ProgramExport (
  Id char(36) NOT NULL PRIMARY KEY,
  ProgramId char(36) NOT NULL,
  Field varchar(200) NULL,
  ShowTitle varchar(200) NULL,
  ShowType int NOT NULL DEFAULT 0,
  DataType int NULL,
  ShowFormat varchar(200) NULL,
  CustomString text NULL,
  Align varchar(50) NULL,
  Width int NULL,
  Sort int NOT NULL DEFAULT 0,
  KEY IX_ProgramExport_ProgramId (ProgramId)
);

CREATE TABLE IF NOT EXISTS RF_ProgramValidate (
  Id char(36) NOT NULL PRIMARY KEY,
  ProgramId char(36) NOT NULL,
  TableName varchar(200) NOT NULL,
  FieldName varchar(200) NOT NULL,
  FieldNote varchar(500) NULL,
  ValidateType int NOT NULL DEFAULT 0,
  Status int NOT NULL DEFAULT 0,
  KEY IX_ProgramValidate_ProgramId (ProgramId)
);

-- Dictionary items the designer asks for by code (values as the program stores them)
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Code,Sort,Status) VALUES('12000000-0000-4000-8007-000000000000','B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A01','应用程序设计','programdesigner','60','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Code,Sort,Status) VALUES('12000000-0000-4000-8007-000000000100','12000000-0000-4000-8007-000000000000','显示类型','programdesigner_showtype','5','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Value,Sort,Status) VALUES
('12000000-0000-4000-8007-000000000101','12000000-0000-4000-8007-000000000100','常规','0','1','0'),
('12000000-0000-4000-8007-000000000102','12000000-0000-4000-8007-000000000100','序号','1','2','0'),
('12000000-0000-4000-8007-000000000103','12000000-0000-4000-8007-000000000100','日期时间','2','3','0'),
('12000000-0000-4000-8007-000000000104','12000000-0000-4000-8007-000000000100','数字','3','4','0'),
('12000000-0000-4000-8007-000000000105','12000000-0000-4000-8007-000000000100','数据字典ID显示为标题','4','5','0'),
('12000000-0000-4000-8007-000000000106','12000000-0000-4000-8007-000000000100','组织机构ID显示为名称','5','6','0'),
('12000000-0000-4000-8007-000000000107','12000000-0000-4000-8007-000000000100','自定义','6','7','0'),
('12000000-0000-4000-8007-000000000108','12000000-0000-4000-8007-000000000100','人员ID显示为姓名','7','8','0'),
('12000000-0000-4000-8007-000000000109','12000000-0000-4000-8007-000000000100','图片','8','9','0'),
('12000000-0000-4000-8007-000000000110','12000000-0000-4000-8007-000000000100','附件（可编辑）','9','10','0'),
('12000000-0000-4000-8007-000000000111','12000000-0000-4000-8007-000000000100','附件','10','11','0'),
('12000000-0000-4000-8007-000000000112','12000000-0000-4000-8007-000000000100','按钮列','100','12','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Code,Sort,Status) VALUES('12000000-0000-4000-8007-000000000200','12000000-0000-4000-8007-000000000000','对齐方式','programdesigner_algin','10','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Value,Sort,Status) VALUES
('12000000-0000-4000-8007-000000000201','12000000-0000-4000-8007-000000000200','左对齐','left','1','0'),
('12000000-0000-4000-8007-000000000202','12000000-0000-4000-8007-000000000200','居中','center','2','0'),
('12000000-0000-4000-8007-000000000203','12000000-0000-4000-8007-000000000200','右对齐','right','3','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Code,Sort,Status) VALUES('12000000-0000-4000-8007-000000000300','12000000-0000-4000-8007-000000000000','输入类型','programdesigner_inputtype','15','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Value,Sort,Status) VALUES
('12000000-0000-4000-8007-000000000301','12000000-0000-4000-8007-000000000300','文本框','0','1','0'),
('12000000-0000-4000-8007-000000000302','12000000-0000-4000-8007-000000000300','日期','1','2','0'),
('12000000-0000-4000-8007-000000000303','12000000-0000-4000-8007-000000000300','日期时间','2','3','0'),
('12000000-0000-4000-8007-000000000304','12000000-0000-4000-8007-000000000300','下拉选择','5','4','0'),
('12000000-0000-4000-8007-000000000305','12000000-0000-4000-8007-000000000300','组织机构选择','6','5','0'),
('12000000-0000-4000-8007-000000000306','12000000-0000-4000-8007-000000000300','数据字典选择','7','6','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Code,Sort,Status) VALUES('12000000-0000-4000-8007-000000000400','12000000-0000-4000-8007-000000000000','查询操作符','programdesigner_operators','20','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Value,Sort,Status) VALUES
('12000000-0000-4000-8007-000000000401','12000000-0000-4000-8007-000000000400','等于','=','1','0'),
('12000000-0000-4000-8007-000000000402','12000000-0000-4000-8007-000000000400','不等于','<>','2','0'),
('12000000-0000-4000-8007-000000000403','12000000-0000-4000-8007-000000000400','包含','like','3','0'),
('12000000-0000-4000-8007-000000000404','12000000-0000-4000-8007-000000000400','大于等于','>=','4','0'),
('12000000-0000-4000-8007-000000000405','12000000-0000-4000-8007-000000000400','小于等于','<=','5','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Code,Sort,Status) VALUES('12000000-0000-4000-8007-000000000500','12000000-0000-4000-8007-000000000000','下拉数据来源','programdesigner_datasource','25','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Value,Sort,Status) VALUES
('12000000-0000-4000-8007-000000000501','12000000-0000-4000-8007-000000000500','字符串','0','1','0'),
('12000000-0000-4000-8007-000000000502','12000000-0000-4000-8007-000000000500','数据字典','1','2','0'),
('12000000-0000-4000-8007-000000000503','12000000-0000-4000-8007-000000000500','SQL','2','3','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Code,Sort,Status) VALUES('12000000-0000-4000-8007-000000000600','12000000-0000-4000-8007-000000000000','导出数据类型','programdesigner_exportdatatype','30','0');
INSERT IGNORE INTO RF_Dictionary(Id,ParentId,Title,Value,Sort,Status) VALUES
('12000000-0000-4000-8007-000000000601','12000000-0000-4000-8007-000000000600','文本','0','1','0'),
('12000000-0000-4000-8007-000000000602','12000000-0000-4000-8007-000000000600','数字','1','2','0');

INSERT IGNORE INTO RF_SystemButton(Id,Name,Events,Ico,Sort) VALUES
('12000000-0000-4000-8008-000000000001','新增','add();','fa-plus','5'),
('12000000-0000-4000-8008-000000000002','编辑','edit(\'{<Id>}\');','fa-edit','10'),
('12000000-0000-4000-8008-000000000003','删除','del(getSelectIds().join(\',\'));','fa-remove','15'),
('12000000-0000-4000-8008-000000000004','查询','query();','fa-search','20');
-- Run page scripts: a list button's {<Id>} is its row's id, the toolbar delete sends the selected rows
UPDATE RF_SystemButton SET Events='edit(\'{<Id>}\');' WHERE Id='12000000-0000-4000-8008-000000000002' AND Events='edit();';
UPDATE RF_SystemButton SET Events='del(getSelectIds().join(\',\'));' WHERE Id='12000000-0000-4000-8008-000000000003' AND Events='del();';
-- One 删除: programs that took the organisation seed's del(); button take this one
UPDATE RF_ProgramButton SET ButtonId='12000000-0000-4000-8008-000000000003',ClientScript=IF(ClientScript='del();','del(getSelectIds().join(\',\'));',ClientScript) WHERE ButtonId='D1000000-0000-4000-8000-000000000002';
DELETE FROM RF_SystemButton WHERE Id='D1000000-0000-4000-8000-000000000002';

-- Rows of RF_Test for the sample program
INSERT IGNORE INTO RF_Test(Id,f1,f2,f11,f16) VALUES
('12000000-0000-4000-8006-000000000001','P12-433','甲','正常','1'),
('12000000-0000-4000-8006-000000000002','P12-100','乙','正常','2'),
('12000000-0000-4000-8006-000000000003','P12-200','丙','正常','3');
UPDATE RF_Test SET f11='正常' WHERE Id='12000000-0000-4000-8006-000000000001' AND f11='undefined,';

-- A form over RF_Test and its app-library entry (the program's edit form)
INSERT IGNORE INTO RF_Form(Id,Name,FormType,CreateUserId,CreateUserName,CreateDate,EditDate,attribute,Status) VALUES('12000000-0000-4000-8004-000000000001','测试表单','B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A04','EB03262C-AB60-4BC6-A4C0-96E66A4229FE','管理员',NOW(),NOW(),'{"dbConn":"F0000000-0000-4000-8000-000000000001","dbTable":"RF_Test","dbTablePrimaryKey":"Id","dbTableTitle":"f1"}','1');
INSERT IGNORE INTO RF_AppLibrary(Id,Title,Address,Type,OpenMode,Code) VALUES('12000000-0000-4000-8005-000000000002','测试表单','/LorbeRiaCore/FlowRun/Index?formid=12000000-0000-4000-8004-000000000001','B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A04','0','12000000-0000-4000-8004-000000000001');
-- The form under 办公表单 (表单分类), its design and run HTML as FormDesigner/Index1 saves and publishes them (without the run script, which
-- only events, sub-tables and pickers need; publishing it again adds the script), its entry as publishing makes it
UPDATE RF_Form SET FormType='B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A09',ManageUser='eb03262c-ab60-4bc6-a4c0-96e66a4229fe',EventJSON='[]',SubtableJSON='[]',
  attribute='{"id":"12000000-0000-4000-8004-000000000001","name":"测试表单","dbConn":"f0000000-0000-4000-8000-000000000001","dbTable":"RF_Test","dbTablePrimaryKey":"Id","dbTableTitle":"f1","dbTableTitleExpression":"","formType":"b2ec6e1a-4a3b-4c2a-9d0a-1f0c2c3b2a09","validatePromptType":"0"}',
  Html='<table border="0" cellpadding="0" cellspacing="1" class="formtable" width="99%">
	<tbody>
		<tr>
			<th style="width:100px;">编号：</th>
			<td><input class="mytext" id="RF_Test-f1" name="RF_Test-f1" rf_attr="{&quot;bindfiled&quot;:&quot;f1&quot;,&quot;defaultvalueselect&quot;:&quot;&quot;,&quot;defaultvalue&quot;:&quot;&quot;}" rf_plugin="rf_text" rf_title="文本框" type="text" value="" /></td>
		</tr>
		<tr>
			<th>名称：</th>
			<td><input class="mytext" id="RF_Test-f2" name="RF_Test-f2" rf_attr="{&quot;bindfiled&quot;:&quot;f2&quot;,&quot;defaultvalueselect&quot;:&quot;&quot;,&quot;defaultvalue&quot;:&quot;&quot;}" rf_plugin="rf_text" rf_title="文本框" type="text" value="" /></td>
		</tr>
		<tr>
			<th>状态：</th>
			<td><select class="myselect" id="RF_Test-f11" name="RF_Test-f11" rf_attr="{&quot;bindfiled&quot;:&quot;f11&quot;,&quot;defaultvalueselect&quot;:&quot;&quot;,&quot;defaultvalue&quot;:&quot;正常&quot;,&quot;width&quot;:&quot;&quot;,&quot;hasempty&quot;:&quot;&quot;,&quot;hasselect2&quot;:&quot;&quot;,&quot;emptytitle&quot;:&quot;&quot;,&quot;ds_dict_value_select&quot;:&quot;&quot;,&quot;ds_dict_ischild&quot;:&quot;&quot;,&quot;ds_dict_valuefield&quot;:&quot;id&quot;,&quot;ds_custom_string&quot;:&quot;正常,正常;暂停,暂停&quot;,&quot;ds_sql_dbconn&quot;:&quot;&quot;,&quot;ds_sql_value&quot;:&quot;&quot;,&quot;ds_url_address&quot;:&quot;&quot;,&quot;linkage_field&quot;:&quot;&quot;,&quot;linkage_source_sql_conn&quot;:&quot;&quot;,&quot;linkage_source_text&quot;:&quot;&quot;,&quot;datasource&quot;:&quot;1&quot;}" rf_plugin="rf_select" rf_title="下拉选择"><option selected="selected" value="正常">正常</option><option value="暂停">暂停</option></select></td>
		</tr>
		<tr>
			<th>序号：</th>
			<td><input class="mytext" id="RF_Test-f16" name="RF_Test-f16" rf_attr="{&quot;bindfiled&quot;:&quot;f16&quot;,&quot;defaultvalueselect&quot;:&quot;&quot;,&quot;defaultvalue&quot;:&quot;&quot;}" rf_plugin="rf_text" rf_title="文本框" type="text" value="" /></td>
		</tr>
	</tbody>
</table>',
  RunHtml='<table border="0" cellpadding="0" cellspacing="1" class="formtable" width="99%">
	<tbody>
		<tr>
			<th style="width:100px;">编号：</th>
			<td><input class="mytext" id="RF_Test-f1" name="RF_Test-f1" rf_plugin="rf_text" type="text" value=""></td>
		</tr>
		<tr>
			<th>名称：</th>
			<td><input class="mytext" id="RF_Test-f2" name="RF_Test-f2" rf_plugin="rf_text" type="text" value=""></td>
		</tr>
		<tr>
			<th>状态：</th>
			<td><select class="myselect" id="RF_Test-f11" name="RF_Test-f11" rf_plugin="rf_select"><option selected="selected" value="正常">正常</option><option value="暂停">暂停</option></select></td>
		</tr>
		<tr>
			<th>序号：</th>
			<td><input class="mytext" id="RF_Test-f16" name="RF_Test-f16" rf_plugin="rf_text" type="text" value=""></td>
		</tr>
	</tbody>
</table>'
WHERE Id='12000000-0000-4000-8004-000000000001' AND Html IS NULL;
UPDATE RF_AppLibrary SET Title_en=Title,Title_zh=Title,Address=Code,Type='B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A09' WHERE Id='12000000-0000-4000-8005-000000000002' AND Type='B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A04';
-- The sample flow's steps use it
UPDATE RF_Flow SET DesignerJSON=REPLACE(DesignerJSON,'"stepForm":{"id":"00000000-0000-0000-0000-000000000000","name":""','"stepForm":{"id":"12000000-0000-4000-8005-000000000002","name":"测试表单"'),
  RunJSON=REPLACE(RunJSON,'"StepForm":{"Id":"00000000-0000-0000-0000-000000000000","Name":""','"StepForm":{"Id":"12000000-0000-4000-8005-000000000002","Name":"测试表单"')
WHERE Id='F9000000-0000-4000-8000-000000000001';

-- A published program over RF_Test: list fields, one query field, a toolbar and a row button, its app-library entry
INSERT IGNORE INTO RF_Program(Id,Name,Type,ConnId,SqlString,FormId,EditModel,IsPager,SelectColumn,RowNumber,DefaultSort,ExportFileName,CreateTime,CreateUserId,Status) VALUES('12000000-0000-4000-8001-000000000001','测试列表','B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A03','F0000000-0000-4000-8000-000000000001','SELECT Id,f1,f2,f11,f16 FROM RF_Test','12000000-0000-4000-8005-000000000002','1','1','2','1','f16 asc','测试列表.xlsx',NOW(),'EB03262C-AB60-4BC6-A4C0-96E66A4229FE','1');
INSERT IGNORE INTO RF_ProgramField(Id,ProgramId,Field,ShowTitle,ShowType,Align,Sort,IsShow) VALUES
('12000000-0000-4000-8001-000000000101','12000000-0000-4000-8001-000000000001',NULL,'序号','1','center','1','1'),
('12000000-0000-4000-8001-000000000102','12000000-0000-4000-8001-000000000001','f1','编号','0','left','5','1'),
('12000000-0000-4000-8001-000000000103','12000000-0000-4000-8001-000000000001','f2','名称','0','left','10','1'),
('12000000-0000-4000-8001-000000000104','12000000-0000-4000-8001-000000000001','f11','状态','6','left','15','1'),
('12000000-0000-4000-8001-000000000105','12000000-0000-4000-8001-000000000001',NULL,'操作','100','center','20','1');
UPDATE RF_ProgramField SET CustomString='{<f11>}/{<f2>}' WHERE Id='12000000-0000-4000-8001-000000000104' AND CustomString IS NULL;
INSERT IGNORE INTO RF_ProgramQuery(Id,ProgramId,Field,ShowTitle,Operators,ControlName,InputType,Sort) VALUES('12000000-0000-4000-8001-000000000201','12000000-0000-4000-8001-000000000001','f1','编号','like','query_f1','0','5');
INSERT IGNORE INTO RF_ProgramButton(Id,ProgramId,ButtonId,ButtonName,ClientScript,Ico,ShowType,IsValidateShow,Sort,HideCondition) VALUES
('12000000-0000-4000-8001-000000000301','12000000-0000-4000-8001-000000000001','12000000-0000-4000-8008-000000000001','新增','add();','fa-plus','0','0','5',NULL),
('12000000-0000-4000-8001-000000000302','12000000-0000-4000-8001-000000000001','12000000-0000-4000-8008-000000000002','编辑','edit(\'{<Id>}\');','fa-edit','2','0','10','LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers.TestController.TestProgramDesignButtonHide');
INSERT IGNORE INTO RF_ProgramButton(Id,ProgramId,ButtonId,ButtonName,ClientScript,Ico,ShowType,IsValidateShow,Sort) VALUES('12000000-0000-4000-8001-000000000303','12000000-0000-4000-8001-000000000001','12000000-0000-4000-8008-000000000003','删除','del(getSelectIds().join(\',\'));','fa-remove','0','0','15');
UPDATE RF_ProgramButton SET ClientScript='edit(\'{<Id>}\');' WHERE Id='12000000-0000-4000-8001-000000000302' AND ClientScript='edit();';
-- 查询 as a normal button beside the query field
UPDATE RF_Program SET ButtonLocation=1 WHERE Id='12000000-0000-4000-8001-000000000001' AND NOT EXISTS(SELECT 1 FROM RF_ProgramButton WHERE Id='12000000-0000-4000-8001-000000000304');
INSERT IGNORE INTO RF_ProgramButton(Id,ProgramId,ButtonId,ButtonName,ClientScript,Ico,ShowType,IsValidateShow,Sort) VALUES('12000000-0000-4000-8001-000000000304','12000000-0000-4000-8001-000000000001','12000000-0000-4000-8008-000000000004','查询','query();','fa-search','1','0','20');
INSERT IGNORE INTO RF_AppLibrary(Id,Title,Address,Type,OpenMode,Code) VALUES('12000000-0000-4000-8005-000000000001','测试列表','/LorbeRiaCore/ProgramDesigner/Run?programid=12000000-0000-4000-8001-000000000001','B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A03','0','12000000-0000-4000-8001-000000000001');
