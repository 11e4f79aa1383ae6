/*
 * 表单设计（FormDesigner/Index1）：设计HTML在CKEditor编辑区中；工具栏在本页的RoadUI窗口中打开表单属性和各控件的对话框
 * （FormDesignerPlugin/*，带事件页），对话框的parent就是本页。对话框调用本页的insertElementText、getTables、getFields、testSql、
 * getDefaultValueOptions、getValueTypeOptions、getEventsOptions，读写formAttributeJSON、formEventsJSON、typeId。
 * 确定时按对话框的字段生成控件放到光标处，控件的rf_attr属性保存这些字段，双击控件再次打开它的对话框。
 * 保存、发布调用LorbeRiaApi/Form（runHtml为去掉设计属性的HTML，加上绑定事件、显示所选人员和字典名称、编辑子表数据行的脚本）。
 * 页面定义formId、isNewForm、typeId。
 */
var formAttributeJSON = {};
var formEventsJSON = [];
var editor = null;
var jsonCache = {};

// CKEditor的三种工具栏，HTML编辑器对话框以formLoad.ckeditor_toolbar…Groups的名称选择
var formLoad = {
    ckeditor_toolbarFullGroups: [
        { name: "clipboard", groups: ["clipboard", "undo"] }, { name: "editing", groups: ["find", "selection"] }, { name: "links" }, { name: "insert" },
        { name: "tools" }, { name: "document", groups: ["mode", "document", "doctools"] }, "/", { name: "basicstyles", groups: ["basicstyles", "cleanup"] },
        { name: "paragraph", groups: ["list", "indent", "blocks", "align"] }, { name: "styles" }, { name: "colors" }
    ],
    ckeditor_toolbarMessageGroups: [{ name: "basicstyles", groups: ["basicstyles", "cleanup"] }, { name: "paragraph", groups: ["list", "align"] }, { name: "links" }, { name: "insert" }, { name: "colors" }],
    ckeditor_toolbarMobileGroups: [{ name: "basicstyles", groups: ["basicstyles"] }]
};

// 控件：对话框页面、页面高度、是否有事件页（events）、由对话框的值a生成的元素（build）、运行HTML中的改变（run）
var plugins = {
    rf_text: { page: "Hidden", height: 200, build: function (a) { return field('<input type="text" class="mytext" />', a).attr("value", a.defaultvalue); } },
    rf_hidden: {
        page: "Hidden", height: 200, build: function (a) { return field('<input type="text" class="mytext" readonly="readonly" placeholder="隐藏域" />', a).attr("value", a.defaultvalue); },
        run: function (e) { e.setAttribute("type", "hidden"); }
    },
    rf_select: { page: "Select", height: 480, build: function (a) { return select(a); } },
    rf_checkbox: { page: "Checkbox", height: 440, build: function (a) { return choices(a, "checkbox"); } },
    rf_radio: { page: "Radio", height: 440, build: function (a) { return choices(a, "radio"); } },
    rf_datetime: {
        page: "Datetime", height: 320, build: function (a) { return field('<input type="text" class="mycalendar" />', a).attr({ value: a.defaultvalue, istime: a.istime || null, min: a.min || null, max: a.max || null }); }
    },
    rf_organize: {
        page: "Organize", height: 330, build: function (a)
        {
            return field('<input type="text" class="mymember" />', a).attr({
                value: a.defaultvalue, unit: flag(a.org_type_unit), dept: flag(a.org_type_dept), station: flag(a.org_type_station), workgroup: flag(a.org_type_wrokgroup),
                user: flag(a.org_type_user), more: flag(a.more), rootid: a.org_rang == "2" ? a.org_rang_2_value : null
            });
        }
    },
    rf_lrselect: {
        page: "Lrselect", height: 330, build: function (a)
        {
            return field('<input type="text" class="mydict" />', a).attr({ value: a.defaultvalue, root: a.ds_dict_value, more: flag(a.ismore), isroot: flag(a.isroot), isparent: flag(a.isparent), ischild: flag(a.ds_dict_allchild) });
        }
    },
    rf_label: { page: "Label", height: 300, build: function (a) { return field("<span></span>", a).text(a.defaultvalue || "标签").attr("style", a.style || null); } },
    rf_button: { page: "Button", height: 220, build: function (a) { return field('<input type="button" class="mybutton" />', a).attr({ value: a.value, style: a.style || null }); } },
    rf_files: { page: "Files", height: 260, build: function (a) { return field('<input type="text" class="myfile" />', a).attr({ filetype: a.fileType || null }); } },
    rf_html: { page: "Html", height: 220, build: function (a) { return field('<textarea class="mytextarea"></textarea>', a).attr("toolbar", a.toolbar || null).css("height", size(a.height)); } },
    rf_selectdiv: {
        page: "SelectDiv", height: 460, build: function (a)
        {
            return field('<input type="text" class="mytext myselectdiv" />', a).attr({
                value: a.defaultvalue, title: a.windowtitle || null, appid: a.form_forms || null, pkfield: a.pkfield || null, titlefield: a.titlefield || null,
                windowwidth: a.windowwidth || null, windowheight: a.windowheight || null, paramsname: a.paramsname || null, paramsvalue: a.paramsvalue || null
            });
        }
    },
    rf_serialnumber: { page: "SerialNumber", height: 400, build: function (a) { return field('<input type="text" class="mytext" readonly="readonly" />', a).attr("placeholder", a.placeholdertext || null); } },
    rf_signature: { page: "Signature", height: 160, build: function (a) { return field('<input type="text" class="mytext" readonly="readonly" />', a).attr("ispassword", a.ispassword || null); } },
    rf_subtable: { page: "SubTable", height: 500, width: 1000, events: false, build: function (a) { return subtable(a); } }
};

$(function ()
{
    editor = CKEDITOR.replace("formeditor", {
        language: "zh-cn", allowedContent: true, versionCheck: false, clipboard_handleImages: false, toolbarGroups: formLoad.ckeditor_toolbarFullGroups, height: $(window).height() - 110,
        uploadUrl: "/LorbeRiaWeb/Files/SaveCKEditorFiles", filebrowserImageUploadUrl: "/LorbeRiaWeb/Files/SaveCKEditorFiles"
    });
    //双击设计的控件打开它的对话框（代替编辑器自己的表格等对话框）
    editor.on("doubleclick", function (evt)
    {
        var element = evt.data.element.getAscendant(function (e) { return e.type == CKEDITOR.NODE_ELEMENT && e.hasAttribute("rf_plugin"); }, true);
        if (element)
        {
            evt.data.dialog = null;
            openPlugin(element.getAttribute("rf_plugin"), null, element);
        }
    }, null, null, 998);
    editor.on("instanceReady", function ()
    {
        if (!isNewForm)
        {
            loadForm();
        }
        else
        {
            openAttribute();
        }
    });
});

/**
 * 读取表单的设计
 */
function loadForm()
{
    $.ajax({
        url: "/LorbeRiaApi/Form/GetDesignHtml?formid=" + encodeURIComponent(formId), dataType: "json", cache: false, success: function (json)
        {
            if (!RoadUI.Core.checkLogin(json) || !json.success)
            {
                alert(json.msg);
                return;
            }
            formAttributeJSON = json.attr || {};
            formEventsJSON = json.event || [];
            editor.setData(json.html || "");
        }
    });
}

/**
 * 在本页的RoadUI窗口中打开对话框：pages为[{title, url, name}]（name为页的div名，框架id为name+"_iframe"），onload(name, 框架窗口)在各页加载后调用，
 * ok(第一页的框架窗口)为确定，返回false时不关闭
 */
function openDialog(title, width, height, pages, onload, ok)
{
    var $box = $('<div id="rf_dialog"><div id="rf_dialog_tab"></div><div class="buttondiv"><input type="button" class="mybutton" value=" 确 定 " /> <input type="button" class="mybutton" value=" 取 消 " /></div></div>').appendTo(document.body);
    $.each(pages, function (i, p)
    {
        var $frame = $('<iframe frameborder="0"></iframe>').attr("id", p.name + "_iframe").css({ width: "100%", height: height, border: 0 });
        $('<div></div>').attr({ title: p.title, name: p.name }).append($frame).appendTo($("#rf_dialog_tab", $box));
    });
    new RoadUI.Tab({ id: "rf_dialog_tab" });
    var win = new RoadUI.Window().open({ id: "rf_dialog_window", elementid: "rf_dialog", title: title, width: width, height: height + 110 });
    //框架放到窗口中以后再加载（移动框架会重新加载它）
    $.each(pages, function (i, p)
    {
        $("#" + p.name + "_iframe").bind("load", function ()
        {
            onload(p.name, this.contentWindow);
        }).attr("src", p.url);
    });
    var buttons = $(".buttondiv input", $box);
    buttons.eq(0).click(function ()
    {
        if (ok(document.getElementById(pages[0].name + "_iframe").contentWindow) !== false)
        {
            win.close("rf_dialog_window");
        }
    });
    buttons.eq(1).click(function ()
    {
        win.close("rf_dialog_window");
    });
}

/**
 * 表单属性对话框（它从formAttributeJSON读取，确定时写回）
 */
function openAttribute()
{
    openDialog("表单属性", 600, 420, [{ title: "属性", url: "../FormDesignerPlugin/Attribute", name: "rf_attribute_attr" }], function (name, w)
    {
        new w.RoadUI.Select().init2(w.$(".myselect2"));
    }, function (w)
    {
        var a = readFields(w);
        $.extend(formAttributeJSON, {
            id: a.id, name: a.name, dbConn: a.dbconn, dbTable: a.dbtable, dbTablePrimaryKey: a.dbpk, dbTableTitle: a.dbtitle, dbTableTitleExpression: a.dbtitle1,
            formType: a.type, validatePromptType: a.validatePromptType || "0"
        });
    });
}

/**
 * 控件对话框：属性页和事件页，link为工具栏上的链接（窗口标题），element为再次打开的控件（CKEditor元素），确定时更新它，否则在光标处插入新控件
 */
function openPlugin(name, link, element)
{
    var plugin = plugins[name];
    var values = element ? JSON.parse(element.getAttribute("rf_attr") || "{}") : {};
    var pages = [{ title: "属性", url: "../FormDesignerPlugin/" + plugin.page, name: name + "_attr" }];
    if (plugin.events !== false)
    {
        pages.push({ title: "事件", url: "../FormDesignerPlugin/Events?pluginName=" + name, name: name + "_event" });
    }
    var title = link ? $(link).text() : element.getAttribute("rf_title");
    editor.lockSelection();
    openDialog(title, plugin.width || 700, plugin.height, pages, function (page, w)
    {
        if (page == name + "_event")
        {
            w.$("#event_table").val(formAttributeJSON.dbTable || "");
            w.$("#event_name").html(getEventsOptions());
            $("#rf_dialog_tab .roadui_tab_head a:eq(1)").click(function ()
            {
                if ($("#bindfiled", document.getElementById(name + "_attr_iframe").contentWindow.document).val())
                {
                    w.loadEvent(w.$("#event_name").val());
                }
            });
        }
        else if (name == "rf_subtable")
        {
            initSubtable(w, values);
        }
        else
        {
            if (name == "rf_text")
            {
                //文本框的值类型：运行时要检查的字段按它验证
                w.$("#defaultvalue").closest("tr").after('<tr><th>值类型：</th><td><select class="myselect" id="valuetype">' + getValueTypeOptions() + '</select></td></tr>');
            }
            initPluginFields(w, values);
        }
    }, function (w)
    {
        var a = name == "rf_subtable" ? readSubtable(w, values) : readFields(w);
        var html = $("<div></div>").append(plugin.build(a).attr({ rf_plugin: name, rf_attr: JSON.stringify(a), rf_title: title })).html();
        var newElement = CKEDITOR.dom.element.createFromHtml(html, editor.document);
        editor.unlockSelection(true);
        if (element)
        {
            newElement.replace(element);
        }
        else
        {
            editor.insertElement(newElement);
        }
    });
}

/**
 * 控件属性页：绑定字段、默认值、数据源、数据连接的选项，再填入控件原来的值
 */
function initPluginFields(w, a)
{
    var fields = getFields(formAttributeJSON.dbConn, formAttributeJSON.dbTable, "");
    w.$("#bindfiled,#maxfiled,#linkage_field").html("<option></option>" + fields);
    w.$("#defaultvalueselect").html(getDefaultValueOptions());
    w.$("#ds_sql_dbconn,#linkage_source_sql_conn").html(getConnOptions());
    w.$("#datasourcespan").html($.map(["数据字典", "自定义", "SQL语句", "URL地址"], function (title, i)
    {
        return '<input type="radio" name="datasource" id="datasource_' + i + '" value="' + i + '" onclick="dsChange(' + i + ');" /><label for="datasource_' + i + '">' + title + '</label>';
    }).join(""));
    a.datasource = a.datasource || "0";
    if (w.loadFields)
    {
        //弹出选择：先列出原来所选分类的程序和程序的字段
        w.form_types_change(a.form_types);
        w.loadFields(a.form_forms);
    }
    writeFields(w, a);
    if (w.dsChange)
    {
        w.dsChange(a.datasource);
    }
    if (w.setValue)
    {
        w.setValue();
    }
    new w.RoadUI.Member().setValue(w.$(".mymember"));
    new w.RoadUI.Dict().setValue(w.$(".mydict"));
    (w.initSelect2 || function () { new w.RoadUI.Select().init2(w.$("#bindfiled")); })();
    new w.RoadUI.Select().init2(w.$("#maxfiled"));
}

/**
 * 对话框中各字段的值：有id的输入框、选择框、文本域按id，复选框为选中时的值，单选框按name取选中的值
 */
function readFields(w)
{
    var a = {};
    w.$("input[id],select[id],textarea[id]").not(".roadui_picker_text,:button,:submit,:radio").each(function ()
    {
        a[this.id] = this.type == "checkbox" ? (this.checked ? this.value : "") : w.$(this).val() || "";
    });
    w.$(":radio:checked").each(function ()
    {
        a[this.name] = this.value;
    });
    return a;
}

/**
 * 把readFields得到的值填回对话框
 */
function writeFields(w, a)
{
    $.each(a, function (key, value)
    {
        var e = w.document.getElementById(key);
        if (e && e.type == "checkbox")
        {
            e.checked = !!value;
        }
        else if (e && e.type != "radio")
        {
            w.$(e).val(value);
        }
        else
        {
            w.$("input:radio").filter(function () { return this.name == key && this.value == value; }).prop("checked", true);
        }
    });
}

/**
 * 控件元素：绑定了字段时id和name为"表-字段"（保存时按表名和字段名取值），宽度取对话框的宽度
 */
function field(html, a)
{
    var $e = a.width ? $(html).css("width", size(a.width)) : $(html);
    if (a.bindfiled)
    {
        var id = (formAttributeJSON.dbTable || "") + "-" + a.bindfiled;
        $e.attr({ id: id, name: id });
    }
    return $e;
}

function size(value)
{
    return /^\d+$/.test(value || "") ? value + "px" : value || "";
}

function flag(value)
{
    return value ? "1" : "0";
}

/**
 * 下拉选择：数据源的选项，可加空选项，默认值的选项选中
 */
function select(a)
{
    var $select = field('<select class="' + (a.hasselect2 ? "myselect2" : "myselect") + '"></select>', a);
    if (a.hasempty)
    {
        $("<option></option>").attr("value", "").text(a.emptytitle || "").appendTo($select);
    }
    $.each(getOptions(a, "select"), function (i, o)
    {
        $("<option></option>").attr("value", o.value).text(o.title).attr("selected", o.value == a.defaultvalue ? "selected" : null).appendTo($select);
    });
    return $select;
}

/**
 * 复选框、单选框：数据源的每个选项一个，name为"表-字段"，默认值（逗号分开）中的选中
 */
function choices(a, type)
{
    var $span = $("<span></span>");
    var name = field("<input />", a).attr("name") || "";
    $.each(getOptions(a, type), function (i, o)
    {
        var id = name + "_" + i;
        $('<input type="' + type + '" />').attr({ id: id, name: name, value: o.value, checked: ("," + a.defaultvalue + ",").indexOf("," + o.value + ",") >= 0 ? "checked" : null }).appendTo($span);
        $("<label></label>").attr("for", id).text(o.title).appendTo($span);
    });
    return $span;
}

/**
 * 数据源的选项[{value, title}]：0数据字典、1自定义（文本,值;文本,值）、2 SQL语句、3 URL地址
 */
function getOptions(a, type)
{
    switch (a.datasource)
    {
        case "1":
            return $.map((a.ds_custom_string || "").split(";"), function (item)
            {
                var parts = item.split(",");
                return $.trim(item).length == 0 ? null : { title: parts[0], value: parts.length > 1 ? parts[1] : parts[0] };
            });
        case "2":
            return postData("/LorbeRiaApi/Form/GetOpitonsBySql", { connid: a.ds_sql_dbconn, sql: a.ds_sql_value });
        case "3":
            return postData("/LorbeRiaApi/Form/GetOpitonsByUrl", { url: a.ds_url_address });
        default:
            return postData("/LorbeRiaApi/Dictionary/GetOptions", {
                dictid: a["ds_dict_value_" + type], childs: flag(a.ds_dict_ischild), valuefield: a["ds_dict_valuefield_" + type] || a.ds_dict_valuefield
            });
    }
}

function postData(url, data)
{
    var list = [];
    $.ajax({
        url: url, type: "post", data: data, dataType: "json", async: false, success: function (json)
        {
            list = json.data || [];
        }
    });
    return list;
}

/**
 * 接口返回的data（同一地址只取一次）
 */
function getJson(url)
{
    if (!jsonCache[url])
    {
        $.ajax({
            url: url, dataType: "json", async: false, cache: false, success: function (json)
            {
                jsonCache[url] = json.data || [];
            }
        });
    }
    return jsonCache[url] || [];
}

function options(list, value, title, selected)
{
    var $box = $("<div></div>");
    $.each(list, function (i, item)
    {
        $("<option></option>").attr("value", value(item)).text(title(item)).attr("selected", value(item) == selected ? "selected" : null).appendTo($box);
    });
    return $box.html();
}

/**
 * 数据连接的表选项
 */
function getTables(conn, table)
{
    return conn ? options(getJson("/LorbeRiaApi/FlowDesign/GetConnTables?connid=" + encodeURIComponent(conn)), function (t) { return t.table; },
        function (t) { return t.table + (t.note ? "(" + t.note + ")" : ""); }, table) : "";
}

/**
 * 表的字段选项
 */
function getFields(conn, table, field)
{
    return conn && table ? options(getJson("/LorbeRiaApi/FlowDesign/GetConnTableFields?connid=" + encodeURIComponent(conn) + "&table=" + encodeURIComponent(table)),
        function (f) { return f.name; }, function (f) { return f.name + (f.comment ? "(" + f.comment + ")" : ""); }, field) : "";
}

function getConnOptions()
{
    return "<option></option>" + options(getJson("/LorbeRiaApi/FlowDesign/GetDBConns"), function (c) { return c.id; }, function (c) { return c.name; }, "");
}

/**
 * 默认值选项：通配符（Business.Wildcard）
 */
function getDefaultValueOptions()
{
    return "<option></option>" + options([["{<UserId>}", "当前人员ID"], ["{<UserName>}", "当前人员姓名"], ["{<UserAccount>}", "当前人员帐号"], ["{Date<yyyy-MM-dd>}", "当前日期"],
        ["{Date<yyyy-MM-dd HH:mm:ss>}", "当前日期时间"]], function (o) { return o[0]; }, function (o) { return o[1]; }, "");
}

/**
 * 值类型选项（文本框、子表文本框）：RoadUI验证的类型
 */
function getValueTypeOptions()
{
    return "<option></option>" + options([["int", "整数"], ["email", "邮箱"]], function (o) { return o[0]; }, function (o) { return o[1]; }, "");
}

/**
 * 事件选项
 */
function getEventsOptions()
{
    return "<option></option>" + options([["onclick", "单击"], ["ondblclick", "双击"], ["onchange", "值改变"], ["onfocus", "获得焦点"], ["onblur", "失去焦点"], ["onkeyup", "键盘弹起"]],
        function (o) { return o[0]; }, function (o) { return o[0] + "(" + o[1] + ")"; }, "");
}

/**
 * 在输入框e的光标处插入文本
 */
function insertElementText(e, value)
{
    if (!e || !value)
    {
        return;
    }
    var text = e.value || "";
    var start = typeof e.selectionStart == "number" ? e.selectionStart : text.length;
    var end = typeof e.selectionEnd == "number" ? e.selectionEnd : text.length;
    e.value = text.substring(0, start) + value + text.substring(end);
    e.focus();
}

/**
 * 在数据连接上测试SQL
 */
function testSql(sql, connId)
{
    $.ajax({
        url: "/LorbeRiaApi/DbConnection/TestSql", type: "post", data: { connid: connId, sql: sql }, dataType: "json", success: function (json)
        {
            alert(json.success ? "SQL语句测试正确!" : json.msg);
        }
    });
}

/**
 * 子表对话框：从表为表单数据连接上的表，主表字段为表单表的字段，再打开时填入原来的设置和各列
 */
function initSubtable(w, a)
{
    var conn = formAttributeJSON.dbConn || "";
    w.$("#secondtabledbconn").val(conn);
    w.$("#secondtable").html("<option></option>" + getTables(conn, a.secondtable || ""));
    w.$("#primarytablefiled").html("<option></option>" + getFields(conn, formAttributeJSON.dbTable, a.primarytablefiled || ""));
    if (a.secondtable)
    {
        w.$("#secondtableprimarykey").html("<option></option>" + getFields(conn, a.secondtable, a.secondtableprimarykey));
        w.$("#secondtablerelationfield").html("<option></option>" + getFields(conn, a.secondtable, a.secondtablerelationfield));
        w.$("#tablewidth").val(a.tablewidth);
        w.$("#showindex").prop("checked", a.showindex == "1");
        w.$("#sortstring").val(a.sortstring);
        w.addTableFields(getFields(conn, a.secondtable, ""), a.secondtable, a);
        w.init(a);
    }
    new w.RoadUI.Select().init2(w.$(".myselect2"));
}

/**
 * 子表设置（SubtableJSON的一项）：id为子表元素的id，colnums为各列（按显示顺序）
 */
function readSubtable(w, old)
{
    var value = function (id) { return w.$(w.document.getElementById(id)).val() || ""; };
    var a = {
        id: old.id || "subtable_" + RoadUI.Core.newid(false), secondtable: value("secondtable"), secondtabledbconn: value("secondtabledbconn"),
        secondtableprimarykey: value("secondtableprimarykey"), primarytablefiled: value("primarytablefiled"), secondtablerelationfield: value("secondtablerelationfield"),
        editmodel: w.$(":checked[name='editmodel']").val() || "0", tablewidth: value("tablewidth"), showindex: w.$("#showindex").prop("checked") ? "1" : "0",
        editformtype: value("form_types"), editform: value("editform"), displaymodewidth: value("editmodel_width"), displaymodeheight: value("editmodel_height"),
        sortstring: value("sortstring"), colnums: []
    };
    w.$("#listtable tbody tr").each(function ()
    {
        var f = w.$("input[name='field']", this).val();
        var edit = value("set_" + f + "_hidden");
        a.colnums.push({
            name: (a.secondtable + "-" + f).toUpperCase(), isshow: w.$("input[name='field']", this).prop("checked") ? "1" : "0",
            issum: w.$("input[name='field_count']", this).prop("checked") ? "1" : "0", showname: w.$("input[name='name_" + f + "']", this).val() || "",
            align: value("field_align_" + f), width: value("field_width_" + f), editmode: edit ? JSON.parse(edit) : {}, displaymode: value("field_display_" + f),
            displaymodeformat: value("field_display_" + f + "_format"), displaymodesql: value("field_display_" + f + "_sql"), index: value("field_index_" + f)
        });
    });
    a.colnums.sort(function (x, y) { return (parseInt(x.index, 10) || 0) - (parseInt(y.index, 10) || 0); });
    return a;
}

/**
 * 子表元素：显示的列为表头，运行时按子表设置取数据行
 */
function subtable(a)
{
    var $table = $('<table class="listtable" border="1" cellspacing="0" cellpadding="3"><thead><tr></tr></thead><tbody><tr></tr></tbody></table>').attr("id", a.id).css("width", size(a.tablewidth) || "100%");
    $.each(a.showindex == "1" ? [{ isshow: "1", showname: "序号" }].concat(a.colnums) : a.colnums, function (i, c)
    {
        if (c.isshow == "1")
        {
            $("<th></th>").text(c.showname || c.name).appendTo($("thead tr", $table));
            $("<td></td>").html("&nbsp;").appendTo($("tbody tr", $table));
        }
    });
    return $table;
}

/**
 * 设计HTML中的子表设置和运行HTML（去掉设计属性，加上运行脚本formRun）
 */
function getDesign()
{
    var $div = $("<div></div>").html(editor.getData());
    var subtables = [];
    $("[rf_plugin]", $div).each(function ()
    {
        var plugin = plugins[this.getAttribute("rf_plugin")];
        if (plugin && plugin.run)
        {
            plugin.run(this);
        }
        if (this.getAttribute("rf_plugin") == "rf_subtable")
        {
            subtables.push(JSON.parse(this.getAttribute("rf_attr")));
        }
        $(this).removeAttr("rf_attr rf_title");
    });
    var args = $.map([formEventsJSON, subtables, formAttributeJSON.dbConn || ""], function (p) { return JSON.stringify(p); }).join(",").replace(/<\//g, "<\\/");
    return { subtables: subtables, runHtml: $div.html() + '<script type="text/javascript">(' + formRun.toString() + ')(' + args + ');<\/script>' };
}

/**
 * 运行HTML的脚本：绑定事件（events为formEventsJSON），选择框显示所选人员、字典项的名称和弹出选择的标题，按子表设置编辑实例的子表数据行（RoadUI.SubTable）
 */
function formRun(events, subtables, conn)
{
    $(function ()
    {
        $.each(events, function (i, e)
        {
            var fun = new Function("srcElement", e.scripts || "");
            $("[id='" + e.id + "' i]").bind((e.event || "").replace(/^on/i, ""), function () { return fun.call(this, this); });
        });
        $.each(subtables, function (i, s)
        {
            new RoadUI.SubTable().init($("[id='" + s.id + "']"), s, conn);
        });
    });
    $(window).load(function ()
    {
        new RoadUI.Member().setValue($(".mymember"));
        new RoadUI.Dict().setValue($(".mydict"));
        new RoadUI.SelectDiv().setValue($(".myselectdiv"));
    });
}

/**
 * 保存或发布（action为Save、Publish），新表单保存后按返回的ID继续修改，并刷新打开本页的表单列表
 */
function saveForm(action)
{
    var design = getDesign();
    var data = {
        attJSON: JSON.stringify(formAttributeJSON), eventJSON: JSON.stringify(formEventsJSON), subtableJSON: JSON.stringify(design.subtables),
        html: editor.getData(), runHtml: design.runHtml, isnew: isNewForm ? "1" : "0"
    };
    $.ajax({
        url: "/LorbeRiaApi/Form/" + action, type: "post", data: data, dataType: "json", success: function (json)
        {
            if (!RoadUI.Core.checkLogin(json))
            {
                return;
            }
            alert(json.msg);
            if (json.success)
            {
                formAttributeJSON.id = json.id;
                isNewForm = false;
                //表单列表打开本页时打开者是左树右表的框架页，列表在它的第二个框架中
                var opener = new RoadUI.Window().getOpenerWindow();
                opener = opener && !opener.query && opener.frames[1] || opener;
                if (opener && opener !== window && opener.query)
                {
                    opener.query();
                }
            }
        }
    });
}

/**
 * 预览发布的表单（FlowRun的表单部分视图）
 */
function preview()
{
    if (isNewForm || !formAttributeJSON.id)
    {
        alert("请先保存再预览!");
        return;
    }
    new RoadUI.Window().open({
        url: "../FormDesignerPlugin/PreView1?formurl=" + encodeURIComponent("/Areas/LorbeRiaCore/Views/FlowRun/Form.cshtml") + "&formid=" + formAttributeJSON.id,
        title: "预览（已发布的表单）", width: 900, height: 600, opener: window
    });
}
