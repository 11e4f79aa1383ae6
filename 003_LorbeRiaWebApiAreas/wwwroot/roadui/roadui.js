/*
 * RoadUI：页面共用的界面脚本（需要jQuery）。
 * 弹出窗口、表单验证、选项卡、树、选择框、人员和字典选择、图标选择、拖动排序、树形表格以及一些公共方法。
 * 窗口都打开在最顶层页面中（与顶层页面同源时），窗口中的页面用 new RoadUI.Window() 找到自己所在的窗口和打开它的页面。
 */
var RoadUI = window.RoadUI || {};

/**
 * 去掉字符串中的HTML标签（选择页提示已选项时用）
 */
String.prototype.removeHtml = function ()
{
    return this.replace(/<[^>]*>/g, "");
};

/**
 * 删除数组中的一项，参数为序号或该项（不可枚举，for...in不会遍历到它）
 */
Object.defineProperty(Array.prototype, "remove", {
    configurable: true, writable: true, value: function (item)
    {
        var i = typeof item == "number" ? item : this.indexOf(item);
        if (i >= 0 && i < this.length)
        {
            this.splice(i, 1);
        }
        return this;
    }
});

(function ($)
{
    /**
     * 公共方法
     */
    RoadUI.Core = {
        /**
         * 网站根地址
         */
        rooturl: function ()
        {
            return window.location.protocol + "//" + window.location.host;
        },
        /**
         * 新的GUID，isMiddline为false时不带"-"
         */
        newid: function (isMiddline)
        {
            var id = "xxxxxxxx-xxxx-4xxx-yxxx-xxxxxxxxxxxx".replace(/[xy]/g, function (c)
            {
                var r = Math.random() * 16 | 0;
                return (c == "x" ? r : (r & 0x3 | 0x8)).toString(16);
            });
            return isMiddline === false ? id.replace(/-/g, "") : id;
        },
        /**
         * 地址栏参数值
         */
        queryString: function (name)
        {
            var m = new RegExp("[?&]" + name + "=([^&#]*)", "i").exec(window.location.search);
            return m ? RoadUI.Core.unescape(m[1]) : "";
        },
        /**
         * 编码字符串（保存到JSON中的脚本、SQL等）
         */
        escape: function (str)
        {
            return str === undefined || str === null ? "" : encodeURIComponent(str);
        },
        /**
         * 解码escape编码的字符串，不是编码过的字符串原样返回
         */
        unescape: function (str)
        {
            if (str === undefined || str === null)
            {
                return "";
            }
            try
            {
                return decodeURIComponent(String(str).replace(/\+/g, " "));
            }
            catch (e)
            {
                return String(str);
            }
        },
        /**
         * 表单中的字段值，同名字段的值以","连接
         */
        serializeForm: function ($form)
        {
            var o = {};
            $.each($form.serializeArray(), function (i, field)
            {
                o[field.name] = o.hasOwnProperty(field.name) ? o[field.name] + "," + field.value : field.value;
            });
            return o;
        },
        /**
         * 检查服务器返回的内容是否是未登录、无权限等提示，是则提示并转到登录页面，返回false
         */
        checkLogin: function (text, showMsg)
        {
            var json = null;
            try
            {
                json = typeof text == "string" ? $.parseJSON(text) : text;
            }
            catch (e)
            {
                return true;
            }
            if (!json || json.code === undefined || json.code == 0)
            {
                return true;
            }
            var msgs = { 401: "登录已失效，请重新登录!", 1001: "登录已失效，请重新登录!", 1002: "您的帐号已在" + json.msg + "登录，请重新登录!", 403: "您没有访问该功能的权限!" };
            if (!msgs[json.code] && json.code != 302)
            {
                return true;
            }
            if (showMsg !== false && msgs[json.code])
            {
                alert(msgs[json.code]);
            }
            if (json.code != 403)
            {
                top.location = json.code == 302 ? json.msg : "/Home/Login";
            }
            return false;
        },
        /**
         * 分页HTML，点页码时调用函数 fun(每页条数, 页码)
         */
        getPager1: function (total, pagesize, pagenumber, fun)
        {
            total = parseInt(total, 10) || 0;
            pagesize = parseInt(pagesize, 10) || 15;
            pagenumber = parseInt(pagenumber, 10) || 1;
            var count = Math.max(1, Math.ceil(total / pagesize));
            pagenumber = Math.min(Math.max(pagenumber, 1), count);
            var link = function (number, text, current)
            {
                return current ? '<span class="roadui_pager_current">' + text + '</span>'
                    : '<a href="javascript:void(0);" onclick="' + fun + '(' + pagesize + ',' + number + ');return false;">' + text + '</a>';
            };
            var html = ['<div class="roadui_pager">共 ' + total + ' 条 每页 <select onchange="' + fun + '(this.value,1);">'];
            var sizes = [10, 15, 20, 30, 50, 100];
            if ($.inArray(pagesize, sizes) < 0)
            {
                sizes.push(pagesize);
                sizes.sort(function (a, b) { return a - b; });
            }
            $.each(sizes, function (i, size)
            {
                html.push('<option value="' + size + '"' + (size == pagesize ? ' selected="selected"' : '') + '>' + size + '</option>');
            });
            html.push('</select> 条 第 ' + pagenumber + '/' + count + ' 页 ');
            html.push(pagenumber > 1 ? link(1, "首页") + link(pagenumber - 1, "上一页") : "");
            for (var i = Math.max(1, pagenumber - 4); i <= Math.min(count, pagenumber + 4); i++)
            {
                html.push(link(i, i, i == pagenumber));
            }
            html.push(pagenumber < count ? link(pagenumber + 1, "下一页") + link(count, "尾页") : "");
            html.push('</div>');
            return html.join("");
        },
        /**
         * 显示“正在加载”遮罩
         */
        showWait: function (msg)
        {
            RoadUI.Core.closeWait();
            $('<div class="roadui_wait"><div><i class="fa fa-spinner fa-spin"></i> ' + (msg || "正在加载...") + '</div></div>').appendTo(document.body || document.documentElement);
        },
        /**
         * 关闭“正在加载”遮罩
         */
        closeWait: function ()
        {
            $(".roadui_wait").remove();
        },
        /**
         * 禁用链接，返回它原来的onclick，用enableda恢复
         */
        disableda: function (a)
        {
            var click = a.getAttribute("onclick");
            a.removeAttribute("onclick");
            a.onclick = function () { return false; };
            $(a).addClass("roadui_disableda");
            return click;
        },
        /**
         * 恢复disableda禁用的链接，click为onclick脚本
         */
        enableda: function (a, click)
        {
            a.onclick = null;
            if (click)
            {
                a.setAttribute("onclick", click);
            }
            $(a).removeClass("roadui_disableda");
        },
        /**
         * 在窗口中打开地址
         */
        open: function (url, width, height, title)
        {
            new RoadUI.Window().open({ url: url, width: width, height: height, title: title, opener: window });
        }
    };

    /**
     * 弹出窗口
     */
    RoadUI.Window = function ()
    {
        this.div = null;
    };

    /**
     * 放窗口的页面：最顶层页面（同源且已加载RoadUI时），否则当前页面
     */
    RoadUI.Window.host = function ()
    {
        try
        {
            if (top.RoadUI && top.jQuery && top.document.body)
            {
                return top;
            }
        }
        catch (e) { }
        return window;
    };

    /**
     * 当前页面所在的窗口
     */
    RoadUI.Window.current = function ()
    {
        try
        {
            var frame = window.frameElement;
            return frame ? $(frame).closest(".roadui_window").get(0) || null : null;
        }
        catch (e)
        {
            return null;
        }
    };

    RoadUI.Window.prototype = {
        /**
         * 打开窗口：{id,title,width,height,url,data,elementid,opener,openerid,showico,resize,ismodal,showclose,top,left}，data的各项加到地址参数中
         */
        open: function (o)
        {
            var host = o.elementid ? window : RoadUI.Window.host();
            var h$ = host.jQuery;
            var id = o.id || RoadUI.Core.newid(false);
            this.close(id);
            var width = parseInt(o.width, 10) || 800;
            var height = parseInt(o.height, 10) || 500;
            var maxWidth = h$(host).width(), maxHeight = h$(host).height();
            width = Math.min(width, maxWidth);
            height = Math.min(height, maxHeight);
            var left = o.left !== undefined ? o.left : (maxWidth - width) / 2;
            var top1 = o.top !== undefined ? o.top : (maxHeight - height) / 2;
            var $div = h$('<div class="roadui_window"><div class="roadui_window_title"><span class="roadui_window_titletext"></span><span class="roadui_window_buttons"></span></div><div class="roadui_window_body"></div></div>');
            $div.attr("id", "roadui_window_" + id).css({ left: Math.max(0, left), top: Math.max(0, top1), width: width, height: height, zIndex: 1000 + h$(".roadui_window", host.document).size() * 2 + 1 });
            h$(".roadui_window_titletext", $div).text(o.title || "");
            if (o.showico !== false)
            {
                h$(".roadui_window_titletext", $div).prepend('<i class="fa fa-window-maximize"></i> ');
            }
            if (o.resize !== false)
            {
                h$('<a href="javascript:void(0);" title="最大化"><i class="fa fa-window-restore"></i></a>').appendTo(h$(".roadui_window_buttons", $div)).click(function ()
                {
                    $div.toggleClass("roadui_window_max");
                });
            }
            if (o.showclose !== false)
            {
                var self = this;
                h$('<a href="javascript:void(0);" title="关闭"><i class="fa fa-close"></i></a>').appendTo(h$(".roadui_window_buttons", $div)).click(function ()
                {
                    self.close(id);
                });
            }
            var $body = h$(".roadui_window_body", $div);
            if (o.elementid)
            {
                //窗口放在元素原来的位置，元素仍在它的表单中
                $div.insertBefore($("#" + o.elementid));
                $body.append($("#" + o.elementid).show());
            }
            else
            {
                //相对地址按打开它的页面解析（框架放在顶层页面中）
                var url = o.data ? o.url + (o.url.indexOf("?") >= 0 ? "&" : "?") + $.param(o.data) : o.url;
                h$('<iframe frameborder="0"></iframe>').attr({ id: id + "_iframe", name: id + "_iframe", src: new URL(url, window.location.href).href }).appendTo($body);
            }
            if (o.ismodal !== false)
            {
                h$('<div class="roadui_window_mask"></div>').attr("id", "roadui_window_mask_" + id).css("zIndex", $div.css("zIndex") - 1).appendTo(host.document.body);
            }
            if (!o.elementid)
            {
                $div.appendTo(host.document.body);
            }
            $div.get(0).roadui = { opener: o.opener || window, openerid: o.openerid || "" };
            this.drag($div, h$, host);
            this.div = $div.get(0);
            return this;
        },
        /**
         * 按住标题栏拖动窗口
         */
        drag: function ($div, h$, host)
        {
            h$(".roadui_window_title", $div).mousedown(function (e)
            {
                if (h$(e.target).closest("a").size() > 0)
                {
                    return;
                }
                var x = e.clientX - $div.position().left, y = e.clientY - $div.position().top;
                h$(host.document).bind("mousemove.roaduiwindow", function (e1)
                {
                    $div.css({ left: e1.clientX - x, top: Math.max(0, e1.clientY - y) });
                    return false;
                }).bind("mouseup.roaduiwindow", function ()
                {
                    h$(host.document).unbind(".roaduiwindow");
                });
                return false;
            });
        },
        /**
         * 要操作的窗口：指定id的窗口、本对象打开的窗口、当前页面所在的窗口或最上面的窗口
         */
        target: function (id)
        {
            var host = RoadUI.Window.host();
            if (id)
            {
                return host.document.getElementById("roadui_window_" + id) || document.getElementById("roadui_window_" + id);
            }
            if (this.div && this.div.parentNode)
            {
                return this.div;
            }
            return RoadUI.Window.current() || host.jQuery(".roadui_window:last", host.document).get(0) || null;
        },
        /**
         * 关闭窗口，不在窗口中的页面关闭浏览器窗口；窗口中页面的框架（如提交结果的隐藏框架）不关闭这个页面所在的窗口
         */
        close: function (id)
        {
            var div = this.target(id);
            for (var w = window; div && !id && !this.div && !RoadUI.Window.current() && w !== w.parent; w = w.parent)
            {
                div = w.frameElement && div.contains(w.frameElement) ? null : div;
            }
            if (!div)
            {
                if (!id && window.opener)
                {
                    window.close();
                }
                return;
            }
            var mask = div.ownerDocument.getElementById(div.id.replace("roadui_window_", "roadui_window_mask_"));
            if (mask)
            {
                mask.parentNode.removeChild(mask);
            }
            div.parentNode.removeChild(div);
        },
        /**
         * 改变窗口大小
         */
        resize: function (width, height)
        {
            var div = this.target();
            if (div)
            {
                div.style.width = width + "px";
                div.style.height = height + "px";
            }
        },
        /**
         * 打开当前窗口的页面
         */
        getOpenerWindow: function ()
        {
            var div = this.target();
            var info = div && div.roadui;
            if (!info)
            {
                return window.opener || window.parent;
            }
            if (info.openerid)
            {
                //openerid是打开者页面中的框架（如左树右表页面中的列表），或顶层页面中该id的窗口
                var element = info.opener.document.getElementById(info.openerid);
                var frame = element && element.contentWindow || RoadUI.Window.host().frames[info.openerid + "_iframe"];
                if (frame)
                {
                    return frame;
                }
            }
            return info.opener;
        },
        /**
         * 打开当前窗口的页面中的元素（jQuery对象）
         */
        getOpenerElement: function (id)
        {
            var w = this.getOpenerWindow();
            return w.jQuery ? w.jQuery("#" + id) : $(w.document.getElementById(id));
        },
        /**
         * 刷新打开当前窗口的页面：有script时在那个页面执行script，有url时转到url，否则重新加载
         */
        reloadOpener: function (url, openerid, script)
        {
            var w = openerid ? RoadUI.Window.host().frames[openerid + "_iframe"] || this.getOpenerWindow() : this.getOpenerWindow();
            if (script)
            {
                w.eval(script);
            }
            else if (url)
            {
                w.location = url;
            }
            else
            {
                w.location.reload();
            }
        }
    };

    /**
     * 表单验证：字段的validate属性（以","分开）：empty 不能为空，canempty 可以为空（为空时不再验证其它），int 整数，
     * email 邮箱，min/max/minmax 长度（min、max属性），radio 同名单选框要选一个，ajax 提交到validate_url验证（返回"1"或错误信息，或{success,msg}）。
     * 提示信息取errmsg属性或默认信息。
     */
    RoadUI.Validate = function () { };
    RoadUI.Validate.prototype = {
        validateForm: function (form)
        {
            var self = this, ok = true, first = null;
            $(".roadui_validate_msg", form).remove();
            $("[validate]", form).each(function ()
            {
                var msg = self.validateElement(this, form);
                if (msg)
                {
                    ok = false;
                    first = first || this;
                    var $show = $("#" + this.id + "_text").size() > 0 ? $("#" + this.id + "_text") : $(this);
                    $show.nextAll(".roadui_validate_msg").remove();
                    $('<span class="roadui_validate_msg"></span>').text($(this).attr("errmsg") || msg).insertAfter(this.type == "radio" ? $(this).nextAll("label:first").add(this).last() : $show);
                }
            });
            if (first && first.type != "hidden" && $(first).is(":visible"))
            {
                first.focus();
            }
            return ok;
        },
        /**
         * 验证一个字段，返回错误信息，通过时返回空
         */
        validateElement: function (ele, form)
        {
            var rules = ($(ele).attr("validate") || "").toLowerCase().split(",");
            var has = function (rule) { return $.inArray(rule, rules) >= 0; };
            if (has("radio"))
            {
                return $("input[name='" + ele.name + "']:checked", form).size() > 0 || ele !== $("input[name='" + ele.name + "']", form).get(0) ? "" : "请选择一项";
            }
            var value = $.trim($(ele).val() || "");
            if (value.length == 0)
            {
                return has("canempty") || !has("empty") ? "" : "不能为空";
            }
            var min = parseInt($(ele).attr("min"), 10), max = parseInt($(ele).attr("max"), 10);
            if (has("int") && !/^-?\d+$/.test(value))
            {
                return "必须是整数";
            }
            if (has("email") && !/^[^@\s]+@[^@\s]+\.[^@\s]+$/.test(value))
            {
                return "邮箱格式不正确";
            }
            if ((has("min") || has("minmax")) && !isNaN(min) && value.length < min)
            {
                return "长度不能少于" + min + "个字符";
            }
            if ((has("max") || has("minmax")) && !isNaN(max) && value.length > max)
            {
                return "长度不能超过" + max + "个字符";
            }
            return has("ajax") ? this.validateAjax(ele, value) : "";
        },
        /**
         * 提交到validate_url验证，返回错误信息
         */
        validateAjax: function (ele, value)
        {
            var msg = "";
            $.ajax({
                url: $(ele).attr("validate_url"), type: "post", async: false, cache: false, data: { value: value }, dataType: "text", success: function (text)
                {
                    //页面的验证地址返回"1"或错误信息，接口返回{success,msg}
                    var json = /^\s*\{/.test(text) ? $.parseJSON(text) : null;
                    msg = json ? (json.success === false ? (json.msg || "验证未通过") : "") : ("1" == $.trim(text) ? "" : text);
                }
            });
            return msg;
        }
    };

    /**
     * 选项卡：容器中每个带title的div为一个选项卡
     */
    RoadUI.Tab = function (o)
    {
        var $box = $("#" + o.id);
        var $pages = $box.children("div[title]");
        var $head = $('<div class="roadui_tab_head"></div>').prependTo($box);
        $pages.each(function (i)
        {
            var $page = $(this).addClass("roadui_tab_page");
            $('<a href="javascript:void(0);"></a>').text($page.attr("title")).appendTo($head).click(function ()
            {
                $head.children().removeClass("roadui_tab_current");
                $(this).addClass("roadui_tab_current");
                $pages.hide();
                $page.show();
            });
            $page.removeAttr("title");
        });
        $head.children(":first").click();
    };

    /**
     * 树：path返回节点JSON（数组或{data:数组}），节点{id,title,ico,type,open,childs}，childs为空数组的节点展开时从refreshpath（参数parentid）加载
     */
    RoadUI.Tree = function (o)
    {
        this.o = o;
        this.$box = $("#" + o.id);
        this.load(o.path, this.$box.empty(), 0);
    };
    RoadUI.Tree.prototype = {
        load: function (url, $ul, level)
        {
            var self = this;
            $.ajax({
                url: url, type: "get", cache: false, dataType: "text", success: function (text)
                {
                    if (!RoadUI.Core.checkLogin(text))
                    {
                        return;
                    }
                    var json = $.parseJSON(text);
                    self.addNodes($.isArray(json) ? json : (json.data || [json]), $ul.empty(), level);
                }
            });
        },
        addNodes: function (nodes, $box, level)
        {
            for (var i = 0; i < nodes.length; i++)
            {
                this.addNode(nodes[i], $box, level);
            }
        },
        addNode: function (node, $box, level)
        {
            var self = this, hasChilds = $.isArray(node.childs);
            var $div = $('<div class="tree_div"></div>').css("padding-left", level * 16).data("json", node).attr("id", "tree_" + this.o.id + "_" + node.id);
            var $toggle = $('<i class="tree_toggle fa"></i>').addClass(hasChilds ? (node.open ? "fa-caret-down" : "fa-caret-right") : "fa-fw").appendTo($div);
            if (this.o.showselect)
            {
                $('<input type="checkbox" />').val(node.id).appendTo($div);
            }
            var ico = node.ico && node.ico.indexOf("fa") == 0 ? node.ico : (hasChilds ? "fa-folder-o" : "fa-file-o");
            $('<i class="fa"></i>').addClass(ico).appendTo($div);
            var $title = $('<span class="tree_title"></span>').text(node.title).appendTo($div);
            var $childs = $('<div class="tree_childs"></div>').toggle(!!node.open);
            $box.append($div).append($childs);
            if (hasChilds && node.childs.length > 0)
            {
                this.addNodes(node.childs, $childs, level + 1);
            }
            $toggle.click(function ()
            {
                self.toggle($div, $childs, level);
            });
            $title.click(function ()
            {
                $(".tree_current", self.$box).removeClass("tree_current");
                $div.addClass("tree_current");
                if (self.o.onclick)
                {
                    self.o.onclick(node);
                }
            }).dblclick(function ()
            {
                if (self.o.ondblclick)
                {
                    self.o.ondblclick(node);
                }
            });
        },
        toggle: function ($div, $childs, level)
        {
            var node = $div.data("json");
            if (!$.isArray(node.childs))
            {
                return;
            }
            if (!$childs.is(":visible") && $childs.children().size() == 0 && this.o.refreshpath)
            {
                this.load(this.childsUrl(node.id), $childs, level + 1);
            }
            $childs.toggle();
            $(".tree_toggle", $div).toggleClass("fa-caret-right", !$childs.is(":visible")).toggleClass("fa-caret-down", $childs.is(":visible"));
        },
        childsUrl: function (id)
        {
            return this.o.refreshpath + (this.o.refreshpath.indexOf("?") >= 0 ? "&" : "?") + "parentid=" + encodeURIComponent(id);
        },
        /**
         * 重新加载节点的下级，没有该节点时重新加载整个树
         */
        refresh: function (id)
        {
            var $div = $("#tree_" + this.o.id + "_" + id);
            if ($div.size() == 0 || !this.o.refreshpath)
            {
                this.load(this.o.path, this.$box, 0);
                return;
            }
            var node = $div.data("json");
            node.childs = node.childs || [];
            $(".tree_toggle", $div).removeClass("fa-fw fa-caret-right").addClass("fa-caret-down");
            var level = parseInt($div.css("padding-left"), 10) / 16 || 0;
            this.load(this.childsUrl(id), $div.next(".tree_childs").show(), level + 1);
        }
    };

    /**
     * 元素在on事件时加上样式cls，off事件时去掉
     */
    function bindState($eles, on, off, cls)
    {
        $eles.unbind(".roadui").bind(on + ".roadui", function ()
        {
            $(this).addClass(cls);
        }).bind(off + ".roadui", function ()
        {
            $(this).removeClass(cls);
        });
    }

    /**
     * 文本框：得到焦点时突出显示
     */
    RoadUI.Text = function () { };
    RoadUI.Text.prototype = {
        init: function ($eles)
        {
            bindState($eles, "focus", "blur", "mytext_focus");
        }
    };

    /**
     * 按钮：鼠标移上时突出显示
     */
    RoadUI.Button = function () { };
    RoadUI.Button.prototype = {
        init: function ($eles)
        {
            bindState($eles, "mouseover", "mouseout", "mybutton_hover");
        }
    };

    /**
     * 下拉选择框，init2为可输入文字过滤选项的下拉框（下拉高度取maxheight或dropdownheight属性）
     */
    RoadUI.Select = function () { };
    RoadUI.Select.prototype = {
        init: function ($eles)
        {
            new RoadUI.Text().init($eles.filter("select"));
        },
        init2: function ($eles)
        {
            $eles.each(function ()
            {
                var $sel = $(this);
                $sel.next(".roadui_select2").remove();
                var $box = $('<div class="roadui_select2"><input type="text" class="mytext" placeholder="输入文字查找" /><div class="roadui_select2_list"></div></div>').insertAfter($sel.hide());
                var $input = $("input", $box).css("width", $sel.css("width")).val($("option:selected", $sel).text());
                var $list = $(".roadui_select2_list", $box).css({ maxHeight: parseInt($sel.attr("maxheight") || $sel.attr("dropdownheight"), 10) || 300, minWidth: $input.outerWidth() }).hide();
                var show = function (key)
                {
                    $list.empty();
                    $("option", $sel).each(function ()
                    {
                        var opt = this;
                        if (!key || $(opt).text().toLowerCase().indexOf(key) >= 0)
                        {
                            $("<div></div>").text($(opt).text() || "\u00a0").appendTo($list).mousedown(function ()
                            {
                                $sel.val(opt.value).change();
                                $input.val($(opt).text());
                            });
                        }
                    });
                    $list.show();
                };
                $input.focus(function () { show(""); }).keyup(function () { show($.trim(this.value).toLowerCase()); }).blur(function ()
                {
                    $list.hide();
                    $input.val($("option:selected", $sel).text());
                });
            });
        }
    };

    /**
     * 选择框（人员、字典、弹出选择）公用：隐藏原输入框（保存值），显示名称框（id为原id+"_text"），点击时在窗口中打开选择页面path
     * （或path(原输入框)返回的以?或&结尾的地址，窗口大小取windowwidth、windowheight属性），
     * 参数为eid（原输入框id）、values（当前值）和params中的各项（参数名: 取值的属性名，几个属性名以空格分开时取第一个有值的）
     */
    function initPicker($eles, title, path, params, setValue)
    {
        $eles.each(function ()
        {
            var $ele = $(this);
            if ($("#" + this.id + "_text").size() > 0)
            {
                return;
            }
            var $text = $('<input type="text" readonly="readonly" class="mytext roadui_picker_text" />').attr("id", this.id + "_text").attr("style", $ele.attr("style") || "");
            var $button = $('<a href="javascript:void(0);" class="roadui_picker_button"><i class="fa fa-search"></i></a>').attr("title", title);
            $ele.hide().after($button).after($text);
            $text.add($button).click(function ()
            {
                var url = (typeof path == "function" ? path($ele) : path + "?") + "eid=" + encodeURIComponent($ele.attr("id"));
                $.each(params, function (name, attrs)
                {
                    var values = $.map(attrs.split(" "), function (attr) { return $ele.attr(attr) || null; });
                    url += "&" + name + "=" + encodeURIComponent(values[0] || "");
                });
                url += "&values=" + encodeURIComponent($ele.val() || "");
                new RoadUI.Window().open({ id: "roadui_picker_" + $ele.attr("id"), title: title, width: $ele.attr("windowwidth") || 800, height: $ele.attr("windowheight") || 480, url: url, opener: window });
            });
            setValue($ele);
        });
    }

    /**
     * 取值的名称（POST value，返回{data:[{value,title}]}）填到名称框
     */
    function setTitles($eles, url, separator)
    {
        $eles.each(function ()
        {
            var $ele = $(this), value = $ele.val() || "";
            var $text = $("#" + this.id + "_text");
            if ($.trim(value).length == 0)
            {
                $text.val("");
                return;
            }
            $.ajax({
                url: url, type: "post", data: { value: value }, dataType: "text", success: function (text)
                {
                    var json = RoadUI.Core.checkLogin(text, false) ? $.parseJSON(text) : null;
                    $text.val(json && json.data ? $.map(json.data, function (p) { return p.title; }).join(separator) : value);
                }
            });
        });
    }

    /**
     * 组织架构人员选择（属性unit、dept、station、user、more、group、workgroup、rootid）
     */
    RoadUI.Member = function () { };
    RoadUI.Member.prototype = {
        init: function ($eles)
        {
            var self = this;
            initPicker($eles, "选择人员", "/LorbeRiaCore/Controls/Member_Index",
                { unit: "unit", dept: "dept", station: "station", user: "user", more: "more", group: "group workgroup", rootid: "rootid" },
                function ($ele) { self.setValue($ele); });
        },
        setValue: function ($eles)
        {
            setTitles($eles, "/LorbeRiaApi/Organize/GetText", ",");
        }
    };

    /**
     * 数据字典选择（属性more、root、isparent、ischild、isroot、datasource）
     */
    RoadUI.Dict = function () { };
    RoadUI.Dict.prototype = {
        init: function ($eles)
        {
            var self = this;
            initPicker($eles, "选择数据字典", "/LorbeRiaCore/Controls/Dictionary_Index",
                { ismore: "more", isparent: "isparent", ischild: "ischild", isroot: "isroot", root: "root", datasource: "datasource" },
                function ($ele) { self.setValue($ele); });
        },
        setValue: function ($eles)
        {
            setTitles($eles, "/LorbeRiaApi/Dictionary/GetText", "、");
        }
    };

    /**
     * 附件框（myfile）：框的值为附件（加密路径以"|"分隔），隐藏框，后面显示附件链接（点×去掉）和文件选择框，选择的文件上传到/LorbeRiaWeb/Files/SaveFiles；
     * 已设置过的框不再设置
     */
    RoadUI.File = function () { };
    RoadUI.File.prototype = {
        init: function ($eles)
        {
            var self = this;
            $eles.not(function () { return $(this).next(".roadui_files").size() > 0; }).each(function ()
            {
                var $ele = $(this).hide();
                var $input = $('<input type="file" multiple="multiple" />').insertAfter($ele);
                $('<span class="roadui_files"></span>').insertAfter($ele);
                $input.change(function ()
                {
                    self.upload("/LorbeRiaWeb/Files/SaveFiles", this.files, { filetype: $ele.attr("filetype") || "" }, function (file, json)
                    {
                        if (json.error)
                        {
                            alert(json.error);
                            return;
                        }
                        $ele.val($.grep(($ele.val() || "").split("|").concat(json.id), function (p) { return p.length > 0; }).join("|"));
                        self.setValue($ele);
                    });
                    this.value = "";
                });
                self.setValue($ele);
            });
        },
        /**
         * 按框的值显示附件（/LorbeRiaApi/Files/GetShowFiels）
         */
        setValue: function ($eles)
        {
            var self = this;
            $eles.each(function ()
            {
                var $ele = $(this), $list = $ele.next(".roadui_files").empty();
                if ($.trim($ele.val() || "").length == 0)
                {
                    return;
                }
                $.ajax({
                    url: "/LorbeRiaApi/Files/GetShowFiels", type: "post", data: { files: $ele.val(), host: RoadUI.Core.rooturl() + "/LorbeRiaWeb" }, dataType: "text", success: function (text)
                    {
                        var json = RoadUI.Core.checkLogin(text, false) ? $.parseJSON(text) : null;
                        $list.empty();
                        $.each(json && json.data || [], function (i, file)
                        {
                            $('<a target="_blank" style="margin-left:6px;"></a>').attr("href", file.url).text(file.name).appendTo($list);
                            $('<i class="fa fa-remove" title="去掉" style="cursor:pointer;margin-left:2px;"></i>').appendTo($list).click(function ()
                            {
                                $ele.val($.grep($ele.val().split("|"), function (p) { return p != file.id; }).join("|"));
                                self.setValue($ele);
                            });
                        });
                    }
                });
            });
        },
        /**
         * 上传文件（文件选择框的files）到url，fields为同时提交的字段，每个文件完成后调用done(文件, 返回的JSON)
         */
        upload: function (url, files, fields, done)
        {
            $.each(files || [], function (i, file)
            {
                var data = new FormData();
                data.append("file", file);
                $.each(fields || {}, function (name, value) { data.append(name, value); });
                $.ajax({
                    url: url, type: "post", data: data, processData: false, contentType: false, dataType: "text", success: function (text)
                    {
                        var json = null;
                        try
                        {
                            json = $.parseJSON(text);
                        }
                        catch (e)
                        {
                            json = { error: text };
                        }
                        if (RoadUI.Core.checkLogin(json))
                        {
                            done(file, json);
                        }
                    }
                });
            });
        }
    };

    /**
     * 弹出选择（myselectdiv）：框的值为关键字段pkfield的值，名称框显示标题字段titlefield；点击时在窗口（标题为title属性）中打开应用程序库中
     * appid的地址（程序的运行页，/LorbeRiaApi/Applibrary/GetUrl），参数加上paramsname=脚本paramsvalue的值，运行页的confirmSelect填回两个框
     */
    RoadUI.SelectDiv = function () { };
    RoadUI.SelectDiv.prototype = {
        init: function ($eles)
        {
            var self = this;
            $eles.each(function ()
            {
                initPicker($(this), $(this).attr("title") || "弹出选择", function ($ele)
                {
                    var url = "", name = $ele.attr("paramsname");
                    $.ajax({
                        url: "/LorbeRiaApi/Applibrary/GetUrl", data: { appid: $ele.attr("appid") || "" }, dataType: "json", async: false, cache: false, success: function (json)
                        {
                            url = json.url || "";
                        }
                    });
                    return url + (url.indexOf("?") >= 0 ? "&" : "?") + (name ? name + "=" + encodeURIComponent(eval($ele.attr("paramsvalue") || "")) + "&" : "");
                }, { pkfield: "pkfield", titlefield: "titlefield" }, function ($ele) { self.setValue($ele); });
            });
        },
        /**
         * 按框的值在名称框显示标题（/LorbeRiaApi/ProgramDesign/GetSelectdivTitle，标题在msg中）
         */
        setValue: function ($eles)
        {
            $eles.each(function ()
            {
                var $ele = $(this), $text = $("#" + this.id + "_text").val("");
                if ($.trim($ele.val() || "").length > 0)
                {
                    $.ajax({
                        url: "/LorbeRiaApi/ProgramDesign/GetSelectdivTitle?appid=" + encodeURIComponent($ele.attr("appid") || ""), type: "post", dataType: "json",
                        data: { values: $ele.val(), valuefield: $ele.attr("pkfield") || "", titlefield: $ele.attr("titlefield") || "" }, success: function (json)
                        {
                            $text.val(json.msg || $ele.val());
                        }
                    });
                }
            });
        }
    };

    /**
     * 子表编辑：$table为表单运行HTML中的子表，s为它的设置（SubtableJSON的一项），列出实例的行（/LorbeRiaApi/FlowRun/GetSubtableData），显示的列为输入框
     * （按列的编辑方式：文本域、下拉选择、日期，其它为文本框；值类型为验证），可添加、删除行。各行字段名为"子表ID_表-字段"，"子表ID_rowid"为行的主键值（新行为空），
     * 随表单提交，由Business.Form.SaveSubTableData保存；新行的值为RoadUI.SubTable.defaults（[{id, values}]）中这个子表的默认值
     */
    RoadUI.SubTable = function () { };
    RoadUI.SubTable.defaults = [];
    RoadUI.SubTable.prototype = {
        init: function ($table, s, conn)
        {
            var self = this, $body = $("tbody", $table).empty();
            var values = $.grep(RoadUI.SubTable.defaults, function (d) { return d.id == s.id; }).concat({ values: {} })[0].values;
            $("thead tr", $table).append("<th></th>");
            $('<input type="hidden" name="rf_subtable" />').val(s.id).insertAfter($table);
            $('<a href="javascript:void(0);"><i class="fa fa-plus"></i>添加</a>').insertAfter($table).click(function () { self.addRow($body, s, values); });
            $.post("/LorbeRiaApi/FlowRun/GetSubtableData", { subtablejson: JSON.stringify(s), instanceid: $("#form_instanceid").val() || "", connid: s.secondtabledbconn || conn }, function (json)
            {
                $.each(json.data || [], function (i, row) { self.addRow($body, s, row); });
            }, "json");
        },
        /**
         * 添加一行，row为各列的值（"表-字段"，大写）
         */
        addRow: function ($body, s, row)
        {
            var self = this, $tr = $("<tr></tr>").appendTo($body);
            $.each(s.showindex == "1" ? [{ isshow: "1" }].concat(s.colnums) : s.colnums, function (i, c)
            {
                if (c.isshow == "1")
                {
                    $("<td></td>").append(c.name ? self.field(s, c, row[c.name]) : "").appendTo($tr);
                }
            });
            var $td = $("<td></td>").appendTo($tr);
            $('<input type="hidden" />').attr("name", s.id + "_rowid").val(row[(s.secondtable + "-" + s.secondtableprimarykey).toUpperCase()] || "").appendTo($td);
            $('<a href="javascript:void(0);">删除</a>').appendTo($td).click(function () { $tr.remove(); self.number($body, s); });
            self.number($body, s);
        },
        /**
         * 显示序号时重排各行的序号
         */
        number: function ($body, s)
        {
            if (s.showindex == "1")
            {
                $body.children().each(function (i) { $(this).children().first().text(i + 1); });
            }
        },
        /**
         * 列c的输入框，按列的编辑方式（SubtableSet的设置）
         */
        field: function (s, c, value)
        {
            var e = c.editmode || {}, mode = e.editmode || "text", $f = $(mode == "textarea" ? '<textarea class="mytextarea"></textarea>' : mode == "select" ? '<select class="myselect"></select>'
                : mode == "datetime" && e.datetime_istime != "1" ? '<input type="date" class="mycalendar" />' : '<input type="text" class="mytext" />');
            var fill = function (list)
            {
                $.each(list, function (i, o) { $("<option></option>").attr("value", o.value).text(o.title).appendTo($f); });
                $f.val(value);
            };
            $f.attr({ name: s.id + "_" + c.name, validate: e[mode + "_valuetype"] || null, readonly: e[mode + "_readonly"] == "1" ? "readonly" : null }).val(value);
            if (mode == "select")
            {
                $f.append(e.select_hasempty == "1" ? "<option></option>" : "");
                if (e.select_ds == "select_dsstring")
                {
                    fill($.map(RoadUI.Core.unescape(e.select_ds_string).split(";"), function (o) { var p = o.split(","); return $.trim(o) ? { title: p[0], value: p.length > 1 ? p[1] : p[0] } : null; }));
                }
                else
                {
                    $.post(e.select_ds == "select_dssql" ? "/LorbeRiaApi/Form/GetOpitonsBySql" : "/LorbeRiaApi/Dictionary/GetOptions", {
                        connid: s.secondtabledbconn, sql: RoadUI.Core.unescape(e.select_ds_sql), form_id: $("input[name='form_id']").val() || "", dictid: e.select_ds_dict, childs: e.select_ds_dict_ischild, valuefield: e.select_ds_dict_valuefield
                    }, function (json) { fill(json.data || []); }, "json");
                }
            }
            return $f;
        }
    };

    /**
     * 图标选择：{obj: 输入框}，点击输入框前的按钮在窗口中打开图标选择页面（字体图标和图片两页，选好后图标放进这个按钮）；
     * setIco在按钮中显示输入框中的图标
     */
    RoadUI.SelectIco = function (o)
    {
        if (!o || !o.obj)
        {
            return;
        }
        var self = this;
        o.obj.each(function ()
        {
            var $ele = $(this);
            $('<a href="javascript:void(0);" class="roadui_picker_button roadui_ico_preview" title="选择图标"></a>').insertBefore($ele).click(function ()
            {
                new RoadUI.Window().open({ title: "选择图标", width: 700, height: 470, url: "/LorbeRiaCore/Controls/SelectIco_Index?isfont=1&isimg=1&id=" + encodeURIComponent($ele.attr("id")) + "&source=" + encodeURIComponent($ele.attr("source") || ""), opener: window });
            });
            $ele.change(function () { self.setIco($ele); });
            self.setIco($ele);
        });
    };
    RoadUI.SelectIco.prototype = {
        setIco: function ($eles)
        {
            $eles.each(function ()
            {
                var $ele = $(this), ico = $.trim($ele.val() || "");
                var $ico = ico.length == 0 ? $('<i class="fa fa-picture-o"></i>') : ico.indexOf("fa") == 0 ? $("<i></i>").addClass("fa " + ico) : $("<img />").attr("src", ico);
                $ele.prev(".roadui_ico_preview").html("").append($ico);
            });
        }
    };

    /**
     * 拖动容器中的直接子元素改变它们的顺序
     */
    RoadUI.DragSort = function ($box)
    {
        var dragging = null;
        $box.children().attr("draggable", "true").addClass("roadui_dragsort").bind("dragstart", function (e)
        {
            dragging = this;
            e.originalEvent.dataTransfer.setData("text", "");
        }).bind("dragover", function (e)
        {
            e.preventDefault();
            if (dragging && dragging !== this)
            {
                var after = e.originalEvent.clientY > this.getBoundingClientRect().top + this.offsetHeight / 2;
                $(this)[after ? "after" : "before"](dragging);
            }
        }).bind("drop dragend", function (e)
        {
            e.preventDefault();
            dragging = null;
        });
    };

    /**
     * 树形表格：行的id属性和上级行的pid属性，点第一列的箭头展开、收起下级行
     */
    RoadUI.TreeTable = function () { };
    RoadUI.TreeTable.prototype = {
        init: function (o)
        {
            var $table = $("#" + o.id), self = this;
            $("tbody tr[id]", $table).each(function ()
            {
                var $tr = $(this);
                var level = self.level($tr, $table);
                var $td = $tr.children("td:first").css("padding-left", level * 16 + 4);
                if ($("tr[pid='" + this.id + "']", $table).size() > 0)
                {
                    $('<i class="fa fa-caret-down roadui_treetable_toggle"></i>').prependTo($td).click(function ()
                    {
                        var open = $(this).hasClass("fa-caret-right");
                        $(this).toggleClass("fa-caret-down", open).toggleClass("fa-caret-right", !open);
                        self.childs($tr.attr("id"), $table).toggle(open).find(".roadui_treetable_toggle").removeClass("fa-caret-right").addClass("fa-caret-down");
                    });
                }
            });
        },
        level: function ($tr, $table)
        {
            var level = 0, pid = $tr.attr("pid");
            while (pid && $("#" + pid, $table).size() > 0 && level < 50)
            {
                level++;
                pid = $("#" + pid, $table).attr("pid");
            }
            return level;
        },
        childs: function (id, $table)
        {
            var $rows = $("tr[pid='" + id + "']", $table), self = this;
            $rows.each(function ()
            {
                $rows = $rows.add(self.childs(this.id, $table));
            });
            return $rows;
        }
    };

    /**
     * 日期框：mycalendar使用浏览器的日期选择（istime="1"的保持文本框，格式yyyy-MM-dd HH:mm）
     */
    function initCalendar($eles)
    {
        $eles.each(function ()
        {
            if ($(this).attr("istime") == "1")
            {
                $(this).attr("placeholder", "yyyy-MM-dd HH:mm");
                return;
            }
            try
            {
                this.type = "date";
            }
            catch (e) { }
        });
    }

    /**
     * 日期框（type为date）的值取"yyyy-MM-dd HH:mm:ss"的日期部分，表单数据中的日期时间也能填入
     */
    $.valHooks.date = {
        set: function (elem, value)
        {
            elem.value = String(value == null ? "" : value).substring(0, 10);
            return elem.value;
        }
    };

    $(function ()
    {
        new RoadUI.Text().init($(".mytext,.mytextarea,.mycalendar"));
        new RoadUI.Button().init($(".mybutton"));
        new RoadUI.Select().init($(".myselect"));
        new RoadUI.Select().init2($(".myselect2"));
        new RoadUI.Member().init($(".mymember"));
        new RoadUI.Dict().init($(".mydict"));
        new RoadUI.File().init($(".myfile"));
        new RoadUI.SelectIco({ obj: $(".myico") });
        initCalendar($(".mycalendar"));
        new RoadUI.SelectDiv().init($(".myselectdiv"));
    });
})(jQuery);
