/*
 * 流程设计（FlowDesigner/Index1）：流程的设计JSON放在wf_json中，页面显示并修改流程属性、步骤和连线，
 * 用LorbeRiaApi/FlowDesign/SaveFlow保存、发布、卸载、删除。连线条件页Set_Line按openerid在top.frames中找到本页，
 * 读wf_json，改好的连线交给addLine。
 */
var wf_json = null;
var openerid = "";
var tableFields = [];
var buttons = [];
var currentStep = null;
var emptyGuid = "00000000-0000-0000-0000-000000000000";
var designApi = "/LorbeRiaApi/FlowDesign/";

/**
 * 调用Web API，成功（已登录、有权限）时调用fn(json)
 */
function api(url, data, fn)
{
    return $.ajax({
        url: url, type: data ? "post" : "get", data: data || {}, dataType: "json", cache: false, success: function (json)
        {
            if (RoadUI.Core.checkLogin(json, false) && fn)
            {
                fn(json);
            }
        }
    });
}

/**
 * 下拉框选项：items中每项取value、title属性
 */
function setOptions($select, items, value, title, empty)
{
    $select.html(empty ? '<option value=""></option>' : "");
    $.each(items || [], function (i, item)
    {
        $("<option></option>").val(item[value]).text(item[title]).appendTo($select);
    });
}

/**
 * 设置值，下拉框按不区分大小写的值选中
 */
function setVal($ele, value)
{
    var option = $ele.is("select") ? $("option", $ele).filter(function () { return this.value.toLowerCase() == value.toLowerCase(); }).get(0) : null;
    $ele.val(option ? option.value : value);
    if ($ele.is("select") && !option)
    {
        $ele.prop("selectedIndex", 0);
    }
}

function getPath(obj, key)
{
    $.each(key.split("."), function (i, k)
    {
        obj = obj === undefined || obj === null ? null : obj[k];
    });
    return obj === undefined || obj === null ? "" : String(obj);
}

function setPath(obj, key, value)
{
    var keys = key.split(".");
    for (var i = 0; i < keys.length - 1; i++)
    {
        obj = obj[keys[i]] = obj[keys[i]] || {};
    }
    obj[keys[keys.length - 1]] = value;
}

/**
 * 把对象的值填到容器中有data-key的输入框
 */
function fill($box, obj)
{
    $("[data-key]", $box).each(function ()
    {
        setVal($(this), getPath(obj, $(this).attr("data-key")));
    });
    new RoadUI.Member().setValue($(".mymember", $box));
    new RoadUI.Dict().setValue($(".mydict", $box));
}

/**
 * 把容器中有data-key的输入框的值写回对象（data-type为int、guid时转换）
 */
function collect($box, obj)
{
    $("[data-key]", $box).each(function ()
    {
        var value = $(this).val() || "", type = $(this).attr("data-type");
        setPath(obj, $(this).attr("data-key"), type == "int" ? parseInt(value, 10) || 0 : type == "guid" ? value || emptyGuid : value);
    });
}

$(function ()
{
    openerid = (window.name || "").replace(/_iframe$/, "");
    new RoadUI.Tab({ id: "steptabs" });
    $.when(
        api(designApi + "GetDBConns", null, function (json) { setOptions($("#flow_link"), json.data, "id", "name", true); }),
        api(designApi + "GetWorkRoleOptions", null, function (json)
        {
            $.each(json.data || [], function (i, item) { $("<option></option>").val(item.value).text(item.title).appendTo($("#step_handlertype")); });
        }),
        api(designApi + "GetButtons", null, function (json) { buttons = json.data || []; }),
        api(designApi + "GetFlowOptions", null, function (json) { setOptions($("#step_subflow"), json.data, "value", "title", true); }),
        api("/LorbeRiaApi/Applibrary/GetList", { type: formTypeRoot, size: 1000, number: 1 }, function (json) { setOptions($("#step_form,#step_mobileform"), json.rows, "Id", "Title", true); })
    ).always(loadFlow);
});

/**
 * 取流程设计JSON（新建流程时为默认流程）
 */
function loadFlow()
{
    var isNew = "1" == RoadUI.Core.queryString("isnewflow");
    var url = designApi + "GetFlowJson?flowid=" + encodeURIComponent(RoadUI.Core.queryString("flowid")) + (isNew ? "&isnew=1&typeid=" + encodeURIComponent(RoadUI.Core.queryString("typeid")) : "");
    api(url, null, function (json)
    {
        if (!json.success)
        {
            alert(json.msg);
            return;
        }
        $.each(["code", "success", "msg", "data"], function (i, key) { delete json[key]; });
        json.steps = json.steps || [];
        json.lines = json.lines || [];
        json.databases = json.databases || [];
        wf_json = json;
        fill($("#flowtable"), wf_json);
        var db = wf_json.databases[0] || {};
        setVal($("#flow_link"), db.link || "");
        loadTables(db.table || "", db.primaryKey || "");
        showFlow();
    });
}

/**
 * 连接的表，table、primaryKey为要选中的表和主键
 */
function loadTables(table, primaryKey)
{
    var link = $("#flow_link").val();
    $("#flow_table,#flow_primarykey").html("");
    tableFields = [];
    if (!link)
    {
        return;
    }
    api(designApi + "GetConnTables?connid=" + link, null, function (json)
    {
        setOptions($("#flow_table"), json.data, "table", "table", true);
        setVal($("#flow_table"), table || "");
        loadFields(primaryKey);
    });
}

/**
 * 表的字段（主键选项和步骤的字段状态）
 */
function loadFields(primaryKey)
{
    var link = $("#flow_link").val(), table = $("#flow_table").val();
    $("#flow_primarykey").html("");
    tableFields = [];
    if (!link || !table)
    {
        return;
    }
    api(designApi + "GetConnTableFields?connid=" + link + "&table=" + encodeURIComponent(table), null, function (json)
    {
        tableFields = json.data || [];
        setOptions($("#flow_primarykey"), tableFields, "name", "name", true);
        setVal($("#flow_primarykey"), primaryKey || "");
    });
}

/**
 * 页面上的流程属性写回wf_json
 */
function collectFlow()
{
    collect($("#flowtable"), wf_json);
    var link = $("#flow_link").val();
    wf_json.databases = link ? [{ link: link, table: $("#flow_table").val() || "", primaryKey: $("#flow_primarykey").val() || "" }] : [];
}

function getStep(id)
{
    return $.grep(wf_json.steps, function (step) { return String(step.id).toLowerCase() == String(id).toLowerCase(); })[0];
}

function row($tbody, texts, links)
{
    var $tr = $("<tr></tr>").appendTo($tbody);
    $.each(texts, function (i, text) { $("<td></td>").text(text || "").appendTo($tr); });
    var $td = $("<td></td>").appendTo($tr);
    $.each(links, function (title, click)
    {
        $('<a href="javascript:void(0);" class="list" style="margin-right:6px;"></a>').text(title).click(function () { click(); return false; }).appendTo($td);
    });
}

/**
 * 显示步骤和连线
 */
function showFlow()
{
    var $steps = $("#steptable tbody").empty(), $lines = $("#linetable tbody").empty();
    $.each(wf_json.steps, function (i, step)
    {
        var buttonTitles = $.map(step.stepButtons || [], function (b) { return b.showTitle; }).join("、");
        var handler = getPath(step, "stepBase.defaultHandler");
        row($steps, [step.name, handler, getPath(step, "stepForm.name"), buttonTitles], { "编辑": function () { editStep(step); }, "删除": function () { removeStep(step); } });
        if (handler)
        {
            var $td = $("tr:last td:eq(1)", $steps);
            api("/LorbeRiaApi/Organize/GetText", { value: handler }, function (json) { $td.text($.map(json.data || [], function (p) { return p.title; }).join(",")); });
        }
    });
    $.each(wf_json.lines, function (i, line)
    {
        row($lines, [(getStep(line.from) || {}).name, (getStep(line.to) || {}).name, line.text, line.sql],
            { "条件": function () { openLine(line); }, "删除": function () { removeLine(line); } });
    });
    setOptions($("#line_from,#line_to"), wf_json.steps, "id", "name");
}

/**
 * 添加步骤并打开它的设置
 */
function addStep()
{
    var step = {
        id: RoadUI.Core.newid(), name: "步骤" + (wf_json.steps.length + 1), type: "normal", note: "", signatureType: 0, archives: 0,
        stepBase: { flowType: 0, handlerType: "0", defaultHandler: "" }, stepForm: { id: emptyGuid, name: "", mobileId: emptyGuid },
        stepEvent: {}, stepButtons: [], stepFieldStatuses: [], stepSubFlow: { subFlowId: emptyGuid }
    };
    wf_json.steps.push(step);
    showFlow();
    editStep(step);
}

function removeStep(step)
{
    if (!confirm("确定要删除步骤" + step.name + "及其连线吗？"))
    {
        return;
    }
    wf_json.steps = $.grep(wf_json.steps, function (p) { return p !== step; });
    wf_json.lines = $.grep(wf_json.lines, function (p) { return getStep(p.from) && getStep(p.to); });
    $("#stepdiv").hide();
    showFlow();
}

/**
 * 步骤设置：基本、表单、按钮、字段状态、事件、子流程
 */
function editStep(step)
{
    currentStep = step;
    fill($("#stepdiv"), step);
    var $buttons = $("#buttontable tbody").empty();
    $.each(buttons, function (i, button)
    {
        var own = $.grep(step.stepButtons || [], function (p) { return String(p.id).toLowerCase() == button.id.toLowerCase(); })[0];
        $("<tr></tr>").append($("<td></td>").append($('<input type="checkbox" />').val(button.id).prop("checked", !!own)))
            .append($("<td></td>").text(button.title))
            .append($("<td></td>").append($('<input type="text" class="mytext" name="showtitle" />').val(own ? own.showTitle : button.title)))
            .append($("<td></td>").append($('<input type="text" class="mytext" name="sort" style="width:60px;" />').val(own ? own.sort : (i + 1) * 5)))
            .appendTo($buttons);
    });
    var $fields = $("#fieldtable tbody").empty(), db = { link: $("#flow_link").val(), table: $("#flow_table").val() };
    $.each(tableFields, function (i, field)
    {
        var name = db.link + "." + db.table + "." + field.name;
        var own = $.grep(step.stepFieldStatuses || [], function (p) { return String(p.field).toLowerCase() == name.toLowerCase(); })[0] || {};
        $("<tr></tr>").attr("data-field", name).append($("<td></td>").text(field.name + (field.comment ? "（" + field.comment + "）" : "")))
            .append($("<td></td>").append($('<select class="myselect" name="status"><option value="0">编辑</option><option value="1">只读</option><option value="2">隐藏</option></select>').val(String(own.status || 0))))
            .append($("<td></td>").append($('<select class="myselect" name="check"><option value="0">不检查</option><option value="1">允许为空</option><option value="2">不允许为空</option></select>').val(String(own.check || 0))))
            .appendTo($fields);
    });
    $("#steptabs .roadui_tab_head a:first").click();
    $("#stepdiv").show();
}

/**
 * 步骤设置写回wf_json
 */
function applyStep()
{
    var step = currentStep;
    collect($("#stepdiv"), step);
    step.stepForm.name = step.stepForm.id == emptyGuid ? "" : $("#step_form option:selected").text();
    step.stepForm.mobileName = step.stepForm.mobileId == emptyGuid ? "" : $("#step_mobileform option:selected").text();
    step.stepButtons = $("#buttontable tbody tr").filter(function () { return $(":checkbox", this).prop("checked"); }).map(function ()
    {
        return { id: $(":checkbox", this).val(), showTitle: $("[name='showtitle']", this).val(), note: "", sort: parseInt($("[name='sort']", this).val(), 10) || 0 };
    }).get();
    step.stepFieldStatuses = $("#fieldtable tbody tr").map(function ()
    {
        return { field: $(this).attr("data-field"), status: parseInt($("[name='status']", this).val(), 10), check: parseInt($("[name='check']", this).val(), 10) };
    }).get();
    $("#stepdiv").hide();
    showFlow();
}

/**
 * 添加或替换连线（Set_Line确定时调用，没有id时为新连线）
 */
function addLine(line)
{
    if (!line.from || !line.to || line.from == line.to)
    {
        alert("请选择两个不同的步骤!");
        return;
    }
    line.id = line.id || RoadUI.Core.newid();
    var index = $.inArray(line.id.toLowerCase(), $.map(wf_json.lines, function (p) { return String(p.id).toLowerCase(); }));
    wf_json.lines.splice(index < 0 ? wf_json.lines.length : index, index < 0 ? 0 : 1, $.extend({ text: "", sql: "", customMethod: "", judagType: "0", organize: [] }, line));
    showFlow();
}

function removeLine(line)
{
    wf_json.lines = $.grep(wf_json.lines, function (p) { return p !== line; });
    showFlow();
}

/**
 * 在Set_Line中设置连线条件（条件中的表和主键取页面上选的）
 */
function openLine(line)
{
    collectFlow();
    var url = "Set_Line?openerid=" + openerid + "&lineid=" + line.id + "&fromid=" + line.from + "&toid=" + line.to;
    new RoadUI.Window().open({ title: "连线条件", width: 800, height: 520, url: url, opener: window, openerid: openerid });
}

/**
 * 保存（save）、发布（install）、卸载（uninstall）、删除（delete），显示返回的信息，刷新打开本页的流程列表（打开者为左树右表的框架页，列表在它的第二个框架中）
 */
function saveFlow(opation)
{
    if (!wf_json || opation == "delete" && !confirm("确定要删除该流程吗？"))
    {
        return;
    }
    collectFlow();
    api(designApi + "SaveFlow", { opation: opation, json: JSON.stringify(wf_json) }, function (json)
    {
        alert(json.msg);
        var list = new RoadUI.Window().getOpenerWindow().frames[1];
        if (list && list.query)
        {
            list.query();
        }
    });
}
