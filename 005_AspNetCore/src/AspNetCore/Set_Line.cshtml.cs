/*
 * Renders a dialog for editing the conditions on one line of a flow design: an SQL condition with
 * a label, a table of organization-expression rows and a custom method name. The markup and script
 * are written to the page output in order, with four ViewData values placed into script variables.
 * On load, the script finds the opener frame and reads its `wf_json`. It locates the line by id
 * and fills the form from it. `confirm1` collects the form back into a line object and passes it
 * to `frame.addLine`. `test` builds a select query from the condition and posts it to the server
 * for checking.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor;
    using LorbeRia.Model;
    using LorbeRia.Mvc;
    using LorbeRia.Business;
    using LorbeRia.Utility;
    using System.Linq;
    /// <summary>
    /// Links this page class to its `.cshtml` path and a SHA1 hash of that source, so the Razor
    /// runtime can tell whether the compiled page matches the file.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a870ab6cc65f737184366c0dd6560de06f56e520", @"/Areas/LorbeRiaCore/Views/FlowDesigner/Set_Line.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowDesigner_Set_Line : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Contains no awaits and finishes synchronously. Every chunk goes into the page writer in
        /// sequence, so a word split across two consecutive writes (such as `mybutto` + `n`) still
        /// renders whole.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The hint text says the SQL condition applies to the flow's main table and its
            // fields. It also says the SQL condition, the organization rows and the custom method
            // are combined with AND, so every one that is set must hold.
            WriteLiteral(@"<form method=""post"">
    <div id=""tabdiv"">
        <div id=""div_sql"" style=""width:96%; margin:8px auto 0 auto;"" title=""&nbsp;&nbsp;SQL条件&nbsp;&nbsp;"">
            <div>SQL条件：</div>
            <div style=""margin-top:8px;"">
                <textarea id=""div_sql_value"" style=""width:98%; height:100px; font-family:Verdana;"" rows=""1"" cols=""1"" class=""mytextarea""></textarea>
            </div>
            <table border=""0"" style=""width:99%;"" align=""center"">
                <tr>
                    <td>
                        <div style=""margin-top:8px; line-height:21px;"">
                            <div>1、条件对应的表为流程对应的主表</div>
                            <div>2、条件对应的字段为流程主表字段</div>
                            <div>3、示例：a=1 and b='1'</div>
                            <div>4、SQL条件、组织机构、自定义方法之间是and关系，如果设置了就要所有条件满足才通过</div>
                        </div>
                    </td>
                    <td style=""text-align:right; padding:15px 4px 0 0; vertical-align:top;""><input type=""button"" class=""mybutto");
            // The label typed into `div_sql_title` is what `confirm1` stores as `line.text`.
            WriteLiteral(@"n"" value=""测试SQL条件"" onclick=""test();"" /></td>
                </tr>
            </table>

            <div style=""padding:8px;"">条件标签：<input type=""text"" class=""mytext"" style=""width:400px;"" id=""div_sql_title"" /></div>

        </div>

        <div id=""div_organize"" style=""width:99%; margin:8px auto 0 auto;"" title=""&nbsp;&nbsp;组织机构&nbsp;&nbsp;"">
            <div style=""margin-top:8px;"">
                <table class=""listtable"" id=""organizetable"">
                    <thead>
                        <tr>
                            <th style=""width:80%"">组织机构表达式</th>
                            <th></th>
                        </tr>
                    </thead>
                    <tbody>
                        <tr>
                            <td>
                                <input type=""hidden"" name=""organize_names"" value=""0"" />
                                <select class=""myselect"" name=""organize_khleft_0"">
                                    <option value=""""></option>
          ");
            // Every field in a row ends in the suffix held by the hidden `organize_names` input,
            // starting at 0. `confirm1` finds a row's fields by that suffix, so the two must stay
            // in step. `usertype` 0/1 picks sender or initiator, and `in` 0/1 picks belongs or
            // does not belong.
            WriteLiteral(@"                          <option value=""("">(</option>
                                </select>
                                <select class=""myselect"" name=""organize_usertype_0"">
                                    <option value=""""></option>
                                    <option value=""0"">发送者</option>
                                    <option value=""1"">发起者</option>
                                </select>

                                <select class=""myselect"" name=""organize_in_0"">
                                    <option value=""0"">属于</option>
                                    <option value=""1"">不属于</option>
                                </select>
                                <select class=""myselect"" name=""organize_users_0"" onchange=""organize_users_change(this);"" style=""width:110px;"">
                                    <option value=""0"">选择组织机构</option>
                                    <option value=""1"">部门领导</option>
                                    <option value=""2");
            // The member input only matters when `organize_users` is 0 ("select organization").
            // `organize_users_change` hides its enclosing span for the leader options. `tjand`
            // joins this row to the next with and/or, and `khleft`/`khright` add brackets.
            WriteLiteral(@""">部门分管领导</option>
                                </select>
                                <span>
                                    <input type=""text"" opener=""parent"" class=""mymember"" name=""organize_selectorganize_0"" id=""organize_selectorganize_0"" style=""width:100px;"" />
                                </span>
                                <select class=""myselect"" name=""organize_khright_0"">
                                    <option value=""""></option>
                                    <option value="")"">)</option>
                                </select>

                                <select class=""myselect"" name=""organize_tjand_0"">
                                    <option value=""""></option>
                                    <option value=""and"">并且</option>
                                    <option value=""or"">或者</option>
                                </select>
                            </td>
                            <td>
                                <input type=""but");
            // `organizeadd` clones the clicked row and gives it a suffix one above the largest
            // existing suffix. For example, rows 0, 1 and 3 give 4, so deleting a middle row never
            // causes a reuse. Each field name is rewritten with the new suffix, and the
            // `.next().show()` makes the member picker visible in the copy.
            WriteLiteral(@"ton"" class=""mybutton"" onclick=""organizeadd(this)"" value="" 添加 "" />
                                <input type=""button"" class=""mybutton"" onclick=""organizedel(this)"" value="" 删除 "" />
                            </td>
                        </tr>
                    </tbody>
                </table>
            </div>
            <script type=""text/javascript"">
                function organizeadd(but)
                {
                    var $tr = $(but).parent().parent();
                    var $tr1 = $tr.clone();
                    var index = 0; $(""[name='organize_names']"", $tr.parent()).each(function () { index = Math.max(index, parseInt(this.value, 10) || 0); }); index++;
                    $(""[name='organize_names']"", $tr1).val(index);
                    $(""[name^='organize_khleft_']"", $tr1).attr(""name"", ""organize_khleft_"" + index);
                    $(""[name^='organize_in_']"", $tr1).attr(""name"", ""organize_in_"" + index);
                    $(""[name^='organize_users_']"", $tr1).attr(""name"", ""organize_users_"" + index).next().show();
                    $(""[name^='organize_usertype_");
            // The cloned member input has its hidden sibling and button sibling removed and its
            // classes reset. The widgets are then initialized again on the new row, so the copy
            // gets its own picker instead of the source row's parts. The row is inserted directly
            // after the clicked one.
            WriteLiteral(@"']"", $tr1).attr(""name"", ""organize_usertype_"" + index);
                    var $member = $(""[name^='organize_selectorganize_']"", $tr1);
                    $member.attr(""name"", ""organize_selectorganize_"" + index).attr(""id"", ""organize_selectorganize_"" + index).removeClass().addClass(""mymember"");
                    $member.prev(""[type='hidden']"").remove();
                    $member.next(""[type='button']"").remove();
                    $(""[name^='organize_khright_']"", $tr1).attr(""name"", ""organize_khright_"" + index);
                    $(""[name^='organize_tjand_']"", $tr1).attr(""name"", ""organize_tjand_"" + index);

                    new RoadUI.Member().init($("".mymember"", $tr1));
                    new RoadUI.Button().init($("".button1,.button2"", $tr1));
                    new RoadUI.Button().init($("".mybutton"", $tr1));
                    new RoadUI.Text().init($("".mytext"", $tr1));
                    $tr.after($tr1);
                }
                function organizedel(but)
               ");
            // `organizedel` keeps at least one row: when the table body holds a single row,
            // nothing is removed. `organize_users_change` shows the member picker only for value
            // "0" and hides it for the leader options.
            WriteLiteral(@" {
                    var $tr = $(but).parent().parent();
                    if ($(""tr"", $tr.parent()).size() <= 1)
                    {
                        return;
                    }
                    $tr.remove();
                }
                function organize_users_change(obj)
                {
                    var $o = $(obj).next();
                    if (""0"" != obj.value)
                    {
                        $o.hide();
                    }
                    else
                    {
                        $o.show();
                    }
                }
            </script>
        </div>

        <div id=""div_custom"" style=""width:96%; margin:8px auto 0 auto;"" title=""&nbsp;&nbsp;自定义方法&nbsp;&nbsp;"">
            <div>
                <div>方法名称：</div><div style=""margin-top:8px;""><input type=""text"" class=""mytext"" id=""custom_method"" style=""width:90%;"" /></div>
            </div>
            <div style=""height:10px;""></div>
            <div sty");
            // The method notes say a custom method counts as satisfied when it returns bool true
            // or the string "true" or "1". Any other result fails the condition.
            WriteLiteral(@"le=""margin-top:10px; font-weight:bold;"">方法说明：</div>
            <div style=""line-height:21px; padding-left:12px;"">
                <div>1、方法名称格式为：命名空间.类名.方法名（例：LorbeRia.Mvc.Test.TestFlowEvent）</div>
                <div>2、方法返回类型为bool类型的true或字符串""true""，""1""时条件满足,返回其它条件不满足</div>
            </div>
        </div>
    </div>
    <div style=""width:100%; margin:30px auto 10px auto; text-align:center;"">
        <input type=""button"" class=""mybutton"" value="" 确 定 "" onclick=""confirm1();"" />
        <input type=""button"" class=""mybutton"" value="" 取 消 "" onclick=""new RoadUI.Window().close();"" />
    </div>
</form>

<script type=""text/javascript"">
    var fieldsOptions = '';
    var frame = null;
    var openerid = """);
            // `Write` HTML-encodes the ViewData value before it lands inside a double-quoted
            // script string. A missing key writes nothing, which leaves the variable as an empty
            // string.
            Write(ViewData["openerid"]);
            WriteLiteral("\";\r\n    var lineid = \"");
            Write(ViewData["lineId"]);
            WriteLiteral("\";\r\n    var fromid = \"");
            Write(ViewData["fromId"]);
            WriteLiteral("\";\r\n    var toid = \"");
            Write(ViewData["toId"]);
            // The loop matches an entry in `top.frames` named `openerid + "_iframe"`. Reading a
            // frame's name is wrapped in try/catch because that access can throw, and a failure is
            // treated as a non-match. If no frame matches, `top.lorberiaCurrentWindow` is used. If
            // that is also absent, the user is alerted and setup stops.
            WriteLiteral(@""";
    var table = """";
    var dbconnid = """";
    var dbtable = """";
    var dbtablepk = """";
    $(function ()
    {
        new RoadUI.Tab({ id: ""tabdiv"", replace: true, contextmenu: false, dblclickclose: false });
        var iframes = top.frames;
        for (var i = 0; i < iframes.length; i++)
        {
            var fname = """";
            try
            {
                fname = iframes[i].name;
            }
            catch (e)
            {
                fname = """";
            }
            if (fname == openerid + ""_iframe"")
            {
                frame = iframes[i];
                break;
            }
        }
        if (frame == null)
        {
            frame = top.lorberiaCurrentWindow;
        }
        if (frame == null)
        {
            alert(""未找到父窗口,设置将不可用!"");
            return;
        };
        var json = frame.wf_json;
        var line = null;
        if (json)
        {
            var lines = json.lines;
            if (lin");
            // Line ids are compared case-insensitively. Only the first entry of `json.databases`
            // supplies the connection, table and primary key that `test` later uses in its query.
            WriteLiteral(@"es && lines.length > 0)
            {
                for (i = 0; i < json.lines.length; i++)
                {
                    if (json.lines[i].id.toLowerCase() == lineid.toLowerCase())
                    {
                        line = json.lines[i];
                        break;
                    }
                }
            }
            var databases = json.databases;
            if (databases && databases.length > 0)
            {
                dbconnid = databases[0].link;
                dbtable = databases[0].table;
                dbtablepk = databases[0].primaryKey;
            }
        }
        if (line)
        {
            $(""#custom_method"").val(line.customMethod);
            //$(""#custom_msg"").val(line.noaccordMsg);
            $(""#div_sql_value"").val(line.sql);
            $(""#div_sql_title"").val(line.text);

            if (line.organize && $.isArray(line.organize))
            {
                var $tbody = $(""#organizetable tbody"");
         ");
            // The first existing row serves as a template: it is cloned, all rows are removed, and
            // one copy is built per stored condition. The suffix is the current row count plus
            // one, so three stored conditions get suffixes 1, 2 and 3. With an empty `organize`
            // array the default row is left in place.
            WriteLiteral(@"       var $tr;
                if (line.organize.length > 0)
                {
                    $tr = $(""tr:first"", $tbody).clone();
                    $(""tr"", $tbody).remove();
                }
                for (var i = 0; i < line.organize.length; i++)
                {
                    var $tr1 = $tr.clone();
                    var index = $('tr', $tbody).size() + 1;
                    $(""[name='organize_names']"", $tr1).val(index);
                    $(""[name^='organize_khleft_']"", $tr1).attr(""name"", ""organize_khleft_"" + index).val(line.organize[i].khleft);
                    $(""[name^='organize_khright_']"", $tr1).attr(""name"", ""organize_khright_"" + index).val(line.organize[i].khright);
                    $(""[name^='organize_in_']"", $tr1).attr(""name"", ""organize_in_"" + index).val(line.organize[i].in1);
                    $(""[name^='organize_users_']"", $tr1).attr(""name"", ""organize_users_"" + index).val(line.organize[i].users);
                    $(""[name^='organize_usertype_");
            // The picker span is hidden when `users` is not 0. The comparison is loose, so a
            // stored string "0" still counts as 0 and keeps the picker visible.
            WriteLiteral(@"']"", $tr1).attr(""name"", ""organize_usertype_"" + index).val(line.organize[i].usertype);
                    var $member = $(""[name^='organize_selectorganize_']"", $tr1).val(line.organize[i].selectorganize);
                    $member.attr(""name"", ""organize_selectorganize_"" + index).attr(""id"", ""organize_selectorganize_"" + index).removeClass().addClass(""mymember"");
                    $member.prev(""[type='hidden']"").remove();
                    $member.next(""[type='button']"").remove();
                    $(""[name^='organize_tjand_']"", $tr1).attr(""name"", ""organize_tjand_"" + index).val(line.organize[i].tjand);

                    new RoadUI.Member().init($("".mymember"", $tr1));
                    new RoadUI.Button().init($("".button1,.button2"", $tr1));
                    new RoadUI.Button().init($("".mybutton"", $tr1));
                    new RoadUI.Text().init($("".mytext"", $tr1));
                    if (0 != line.organize[i].users)
                    {
                        $member.parent().hide()");
            // `confirm1` walks the hidden `organize_names` inputs in row order and reads each
            // row's fields by suffix. Unset text fields become empty strings. The finished line
            // replaces or adds through the opener's `addLine` before the dialog closes.
            WriteLiteral(@";
                    }
                    $tbody.append($tr1);
                }
            }
        }
    });

    function confirm1()
    {
        var line = {};
        line.id = lineid;
        line.from = fromid;
        line.to = toid;
        line.customMethod = $(""#custom_method"").val() || """";
        //line.noaccordMsg=$(""#custom_msg"").val()||"""";
        line.sql = $(""#div_sql_value"").val() || """";
        line.text = $(""#div_sql_title"").val() || """";

        var organize = [];
        var $tbody = $(""#organizetable tbody"");
        var $names = $(""[name='organize_names']"", $tbody);
        for (var i = 0; i < $names.size(); i++)
        {
            var index = $names.eq(i).val();
            var organize_usertype = $(""[name='organize_usertype_"" + index + ""']"").val();
            var organize_in = $(""[name='organize_in_"" + index + ""']"").val();
            var organize_users = $(""[name='organize_users_"" + index + ""']"").val();
            var organize_selectorganize = ");
            // A row is skipped when `usertype`, `in` or `users` is empty. An untouched default row
            // has an empty `usertype`, so it is dropped. The value "0" is a non-empty string and
            // counts as set.
            WriteLiteral(@"$(""[name='organize_selectorganize_"" + index + ""']"").val();
            var organize_tjand = $(""[name='organize_tjand_"" + index + ""']"").val();
            var organize_khleft = $(""[name='organize_khleft_"" + index + ""']"").val();
            var organize_khright = $(""[name='organize_khright_"" + index + ""']"").val();
            if (!organize_usertype || !organize_in || !organize_users)
            {
                continue;
            }
            organize.push({
                'khleft': organize_khleft,
                'usertype': organize_usertype,
                'in1': organize_in,
                'users': organize_users,
                'selectorganize': organize_selectorganize,
                'tjand': organize_tjand,
                'khright': organize_khright
            });
        }
        line.organize = organize;
        frame.addLine(line);
        new RoadUI.Window().close();
    }
    function test()
    {
        var where = $(""#div_sql_value"").val() || '';
        if");
            // A trimmed condition that starts with "and" followed by whitespace or "(" gets "1=1 "
            // in front of it. With primary key `id` and table `t`, "and a=1" becomes "select id
            // from t where 1=1 and a=1", while "a=1 and b='1'" is used as is. The request is
            // synchronous and uncached. A reply of "1" means success, and any other reply is shown
            // as the error text.
            WriteLiteral(@" ($.trim(where).length == 0)
        {
            alert(""条件为空!"");
            return;
        }
        var sql = ""select "" + dbtablepk + "" from "" + dbtable + "" where ""
            + (/^and[\s(]/i.test($.trim(where)) ? ""1=1 "" + $.trim(where) : $.trim(where));
        $.ajax({
            url: ""../Dbconnection/TestSql"", method: ""POST"",
            data: { ""connid"": dbconnid, ""sql"": sql },
            async: false, cache: false, success: function (txt)
            {
                if (""1"" == txt)
                {
                    alert(""SQL测试正确!"");
                }
                else
                {
                    alert(txt);
                }
            }
        });
    }
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The Razor page activator fills the properties marked with this attribute from dependency
        /// injection before `ExecuteAsync` runs. The private setters keep page code from
        /// reassigning them.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Resolves URLs relative to the current request.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        /// <summary>
        /// Invokes view components from within the page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// Serializes values to JSON for output into the page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// The HTML helper is contextualized for this page's `dynamic` model.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
