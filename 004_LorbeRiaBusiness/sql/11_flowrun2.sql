-- Flow run part 2: a flow of the seeded API system "demo" (the sample flow under another id, SystemId set) for LorbeRiaOpenApi/Flow.
INSERT IGNORE INTO RF_Flow(Id,Name,FlowType,Status,CreateDate,CreateUser,DesignerJSON,RunJSON,SystemId,Note)
SELECT 'F9000000-0000-4000-8000-000000000011','演示系统接口流程',FlowType,Status,CreateDate,CreateUser,DesignerJSON,RunJSON,
  'A1000000-0000-4000-8000-000000000001','演示系统（demo）通过开放接口使用的流程'
FROM RF_Flow WHERE Id='F9000000-0000-4000-8000-000000000001';
UPDATE RF_Flow SET RunJSON=REPLACE(REPLACE(REPLACE(RunJSON,'"Id":"f9000000-0000-4000-8000-000000000001"','"Id":"f9000000-0000-4000-8000-000000000011"'),'"SystemId":null','"SystemId":"a1000000-0000-4000-8000-000000000001"'),'"Name":"示例请示流程"','"Name":"演示系统接口流程"')
WHERE Id='F9000000-0000-4000-8000-000000000011' AND RunJSON LIKE '%"SystemId":null%';
-- Add-write button (opens FlowRun/AddWrite) for the steps' button lists.
INSERT IGNORE INTO RF_FlowButton(Id,Title,Title_en,Ico,Note,Sort,Script) VALUES('F1000000-0000-4000-8000-000000000011','加签','Add write','fa-plus','加签：前加签、后加签或并签','25','flowAddWrite(a);');
-- The fixed buttons GetRun gives a shown task (print), a copy-for task (print, complete) and a solicited-opinion task (print, answer).
INSERT IGNORE INTO RF_FlowButton(Id,Title,Title_en,Ico,Note,Sort,Script) VALUES('CADD9F81-2B8C-479B-A7F1-3CEC775768FA','打印','Print','fa-print','打印表单','40','flowPrint(a);');
INSERT IGNORE INTO RF_FlowButton(Id,Title,Title_en,Ico,Note,Sort,Script) VALUES('AA27EAB5-66F0-4CDE-958F-1F28DA4B4392','完成','Complete','fa-check','抄送任务阅知完成','45','flowCopyForCompleted(a);');
INSERT IGNORE INTO RF_FlowButton(Id,Title,Title_en,Ico,Note,Sort,Script) VALUES('C87911A2-0846-4CC1-99A8-DFC6681E323A','提交意见','Submit opinion','fa-commenting-o','提交征求的意见','50','flowCopyForCompleted(a);');
-- Copy-for and solicit-opinion buttons for the steps' button lists (member picker, then LorbeRiaApi/FlowRun/CopyFor or SolicitOpinion).
INSERT IGNORE INTO RF_FlowButton(Id,Title,Title_en,Ico,Note,Sort,Script) VALUES('F1000000-0000-4000-8000-000000000012','抄送','Copy for','fa-share','抄送给所选人员','30','flowCopyFor(a);');
INSERT IGNORE INTO RF_FlowButton(Id,Title,Title_en,Ico,Note,Sort,Script) VALUES('F1000000-0000-4000-8000-000000000013','征求意见','Solicit opinion','fa-comments-o','征求所选人员的意见','35','flowSolicitOpinion(a);');
