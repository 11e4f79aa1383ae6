-- Flow run part 2: a flow of the seeded API system "demo" (the sample flow under another id, SystemId set) for LorbeRiaOpenApi/Flow.
INSERT IGNORE INTO RF_Flow(Id,Name,FlowType,Status,CreateDate,CreateUser,DesignerJSON,RunJSON,SystemId,Note)
SELECT 'F9000000-0000-4000-8000-000000000011','演示系统接口流程',FlowType,Status,CreateDate,CreateUser,DesignerJSON,RunJSON,
  'A1000000-0000-4000-8000-000000000001','演示系统（demo）通过开放接口使用的流程'
FROM RF_Flow WHERE Id='F9000000-0000-4000-8000-000000000001';
UPDATE RF_Flow SET RunJSON=REPLACE(REPLACE(REPLACE(RunJSON,'"Id":"f9000000-0000-4000-8000-000000000001"','"Id":"f9000000-0000-4000-8000-000000000011"'),'"SystemId":null','"SystemId":"a1000000-0000-4000-8000-000000000001"'),'"Name":"示例请示流程"','"Name":"演示系统接口流程"')
WHERE Id='F9000000-0000-4000-8000-000000000011' AND RunJSON LIKE '%"SystemId":null%';
-- Add-write button (opens FlowRun/AddWrite) for the steps' button lists.
INSERT IGNORE INTO RF_FlowButton(Id,Title,Title_en,Ico,Note,Sort,Script) VALUES('F1000000-0000-4000-8000-000000000011','加签','Add write','fa-plus','加签：前加签、后加签或并签','25','flowAddWrite(a);');
