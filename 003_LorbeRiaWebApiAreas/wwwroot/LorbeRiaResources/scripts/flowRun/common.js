/*
 * Flow run page (FlowRun/Index): the functions its buttons, the back and add-write dialogs call.
 * Index defines query (its own query string), iframeid and isSign; the form "mainform" posts to the
 * "submiter" frame, whose Execute page reports the result.
 */

// Posts the form with the processing parameters {type, steps:[{id, member}], ...} to Execute.
function formSubmit(opts) {
    var f = document.getElementById("mainform");
    $("#params").val(JSON.stringify(opts));
    f.action = "Execute" + query;
    RoadUI.Core.showWait();
    f.submit();
}

// Save: keeps the form data and the opinion, the task stays open.
function flowSave(a) {
    formSubmit({ type: "save", steps: [] });
}

// Send: to the next steps the flow chooses, each to its default handlers.
function flowSend(a) {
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

// Back: the dialog lists the steps to return to and calls formSubmit.
function flowBack(a) {
    new RoadUI.Window().open({ url: "FlowBack" + query + "&openerid=" + iframeid, width: 500, height: 300, title: "退回", opener: window });
}

// Completed: ends the flow at this step.
function flowCompleted(a) {
    formSubmit({ type: "completed", steps: [] });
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
    new RoadUI.Window().open({ url: "AddWrite" + query + "&openerid=" + iframeid, width: 500, height: 260, title: "加签", opener: window });
}
