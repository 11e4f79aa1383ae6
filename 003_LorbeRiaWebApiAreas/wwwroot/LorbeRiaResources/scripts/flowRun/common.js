/*
 * Flow run page (FlowRun/Index): the functions its buttons, the back and add-write dialogs call.
 * Index defines query (its own query string), iframeid and isSign; the form "mainform" posts to the
 * "submiter" frame, whose Execute page reports the result.
 */

// Posts the form with the processing parameters {type, steps:[{id, member}], ...} to Execute. Completed, back and
// add-write (the dialogs call this) keep the form as shown: it is saved first (flowSaveFirst), as send does.
function formSubmit(opts, saved) {
    if (!saved && /^(completed|back|addwrite)$/.test(opts.type)) {
        flowSaveFirst(function () { formSubmit(opts, true); });
        return;
    }
    var f = document.getElementById("mainform");
    $("#params").val(JSON.stringify(opts));
    setArchiveFormHtml(f);
    f.action = "Execute" + query;
    RoadUI.Core.showWait();
    f.submit();
}

// The form as shown, its values written into the markup, for an archiving step (the page's form_body_div_textarea).
function setArchiveFormHtml(f) {
    var $body = $("#form_body_div").clone(), sources = $("#form_body_div").find("input,textarea,select");
    $body.find("input,textarea,select").each(function (i) {
        if (this.type == "checkbox" || this.type == "radio") { $(this).attr("checked", sources[i].checked); }
        else if (this.tagName == "SELECT") { $(this).find("option").eq(sources[i].selectedIndex).attr("selected", "selected"); }
        else if (this.tagName == "TEXTAREA") { $(this).text(sources[i].value); }
        else { $(this).attr("value", sources[i].value); }
    });
    $body.find("#form_commentlist_div,script,input[type=hidden]").remove();
    $("#form_body_div_textarea", f).val($body.html());
}

// The form's fields checked by their validate rules (the step's field checks, FlowRun/Form.cshtml); false shows the messages.
function flowValidate() {
    return new RoadUI.Validate().validateForm(document.getElementById("mainform"));
}

// Save: keeps the form data and the opinion, the task stays open.
function flowSave(a) {
    if (flowValidate()) {
        formSubmit({ type: "save", steps: [] });
    }
}

// Saves the form (Web API Execute, type save; a new instance's task goes into the page's query), then calls done.
// A step whose flow type is decided by the system (0, 5) does not save on submit, completed, back or add-write,
// so these save first to keep the edits.
function flowSaveFirst(done) {
    $("#params").val(JSON.stringify({ type: "save", steps: [] }));
    $.ajax({
        url: "/LorbeRiaApi/FlowRun/Execute", type: "post", dataType: "json", cache: false, data: $("#mainform").serialize() + "&" + query.substring(1),
        success: function (json) {
            if (!json.success || !json.taskid && !flowQuery("taskid")) {
                alert(json.msg);
                return;
            }
            if (json.taskid) {
                query = query.replace(/&?\b(stepid|taskid|groupid|instanceid)=[^&]*/gi, "") + "&stepid=" + json.stepid + "&taskid=" + json.taskid + "&groupid=" + json.groupid + "&instanceid=" + json.instanceid;
                $("#instanceid,#form_instanceid").val(json.instanceid);
            }
            done();
        }
    });
}

// Send: to the next steps the flow chooses, each to its default handlers. The form is saved first, so that the line
// conditions read the saved row.
function flowSend(a, saved) {
    if (!saved) {
        if (flowValidate()) {
            flowSaveFirst(function () { flowSend(a, true); });
        }
        return;
    }
    $.ajax({
        url: "/LorbeRiaApi/FlowRun/GetSendSteps" + query, type: "post", dataType: "json", cache: false,
        success: function (json) {
            if (!json.success) {
                alert(json.msg);
                return;
            }
            var steps = [];
            for (var i = 0; i < json.steps.length; i++) {
                var step = json.steps[i];
                if (!step.members) {
                    alert(step.name + "没有接收人!");
                    return;
                }
                steps.push({ id: step.id, name: step.name, member: step.members });
            }
            formSubmit({ type: "submit", steps: steps });
        }
    });
}

// The id of the RoadUI window the page is in (its frame is named id + "_iframe"), by which the dialogs find the page;
// iframeid is the tabid of the address, which the windows opened from the lists do not give.
function flowWindowId() {
    return iframeid || window.name.replace(/_iframe$/, "");
}

// Back: the dialog lists the steps to return to and calls formSubmit.
function flowBack(a) {
    new RoadUI.Window().open({ url: "FlowBack" + query + "&openerid=" + flowWindowId(), width: 500, height: 300, title: "退回", opener: window });
}

// Completed: ends the flow at this step. (Not named flowCompleted: Execute calls top.flowCompleted, a hook of a page hosting this one.)
function flowFinish(a) {
    if (flowValidate()) {
        formSubmit({ type: "completed", steps: [] });
    }
}

// Stamp: the handler's signature goes with the opinion.
function sign() {
    $("#issign").val("1");
    $("#signimg").show();
    $("#signbutton").hide();
}

// Closes the page as it was opened (openmodel: 0 tab, 1/2 layer, 3/4/5 window), as the processing result page does.
function closeWindw(openmodel) {
    try {
        if ("3" === openmodel || "4" === openmodel || "5" === openmodel) {
            window.close();
        }
        else if ("1" === openmodel || "2" === openmodel) {
            top.mainDialog.close();
        }
        else {
            top.mainTab.closeTab();
        }
    } catch (e) { }
}

// Add-write: the dialog chooses the add-write type, approval way and members and calls formSubmit.
function flowAddWrite(a) {
    new RoadUI.Window().open({ url: "AddWrite" + query + "&openerid=" + flowWindowId(), width: 500, height: 260, title: "加签", opener: window });
}

// A value of the page's query string.
function flowQuery(name) {
    var match = new RegExp("[?&]" + name + "=([^&]*)", "i").exec(query);
    return match ? decodeURIComponent(match[1]) : "";
}

// Print: the page as it is shown.
function flowPrint(a) {
    window.print();
}

// Completes a copy-for task (read) or a solicited-opinion task (the opinion and attachment answer it); the instance goes on.
function flowCopyForCompleted(a) {
    formSubmit({ type: "copyforcompleted", steps: [] });
}

// Opens the member picker of the RoadUI kit for a hidden input of the given id; done gets the chosen members.
function flowPickMembers(id, done) {
    if (!flowQuery("taskid")) {
        alert("请先保存任务");
        return;
    }
    var $ele = $("#" + id);
    if ($ele.size() == 0) {
        $ele = $('<input type="text" dept="1" user="1" more="1" />').attr("id", id).appendTo($('<div style="display:none;"></div>').appendTo("body"));
        new RoadUI.Member().init($ele);
    }
    $ele.val("");
    $("#" + id + "_text").attr("onchange", "void(0);").unbind("change").change(function () {
        if ($ele.val()) {
            done($ele.val());
        }
    }).click();
}

// Copy for: the chosen members get a copy of this task (Web API CopyFor).
function flowCopyFor(a) {
    flowPickMembers("flow_copyfor", function (members) {
        $.post("/LorbeRiaApi/FlowRun/CopyFor", { taskId: flowQuery("taskid"), receiveUserId: members }, function (json) { alert(json.msg); }, "json");
    });
}

// Solicit opinion: the chosen members are asked for their opinion on this task, with a note (Web API SolicitOpinion).
function flowSolicitOpinion(a) {
    flowPickMembers("flow_solicitopinion", function (members) {
        var note = prompt("征求意见说明", "");
        if (note !== null) {
            $.post("/LorbeRiaApi/FlowRun/SolicitOpinion?taskid=" + flowQuery("taskid"), { receiver: members, note: note }, function (json) { alert(json.msg); }, "json");
        }
    });
}
