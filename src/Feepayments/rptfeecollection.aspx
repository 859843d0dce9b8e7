<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_rptfeecollection" Title="Fee Collection Register" %>
<%@ Register Src="~/WUCCourseBranch.ascx" TagName="WUCCourseBranch" TagPrefix="uc1" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
function _onBodyLoad()
{
    _fillFeeTypes();
}

function _fillFeeTypes()
{
    Feepayments_rptfeecollection.FillFeeTypes(document.getElementById('__ddlSem').value, function(response)
    {
        document.getElementById('divFeeTypes').innerHTML = response.value;
    });
}

// The register of the course chosen, or of every course when none is.
function _showReport()
{
    var ddl = document.getElementById('__ddlCourse');
    var ids = '', names = '';
    for (var i = 1; i < ddl.options.length; i++)
    {
        if (ddl.value == '0' || ddl.options[i].value == ddl.value)
        {
            ids += ddl.options[i].value + ',';
            names += ddl.options[i].text + ',';
        }
    }
    Feepayments_rptfeecollection.FeeCollectionReport(document.getElementById('ddlRevenueHead').value, document.getElementById('txtFrom').value,
        document.getElementById('txtTo').value, document.getElementById('ddlPayMode').value, ids, names, _showReport_CallBack);
}

// The totals by fee head (or by student) of the course, branch and semester chosen.
function _showTotals(byStudent)
{
    if (document.getElementById('__ddlCourse').value == '0')
    {
        alert('please select course');
        return;
    }
    var method = byStudent ? Feepayments_rptfeecollection.ShowStudents : Feepayments_rptfeecollection.ShowTotalFeeCollections;
    method(document.getElementById('__ddlCourse').value, document.getElementById('__hdnBranchId').value, document.getElementById('__ddlSem').value,
        document.getElementById('txtFrom').value, document.getElementById('txtTo').value, _showReport_CallBack);
}

function _showReport_CallBack(response)
{
    document.getElementById('divReport').innerHTML = response.value;
    ResizeIFrame();
}

function _onCancelClick()
{
    document.getElementById('divReport').innerHTML = '';
    ResizeIFrame();
}
    </script>

    <div class="formHeading">Fee Collection Register</div>
    <div>
        <uc1:WUCCourseBranch ID="WUCCourseBranch1" runat="server" OnSemesterChange="_fillFeeTypes()" />
    </div>
    <div>
        <span class="labelStyle">Revenue Head</span> <span id="divFeeTypes"></span>
        <span class="labelStyle">Payment Mode</span>
        <select id="ddlPayMode" class="dropdown">
            <option value="">-All-</option>
            <option value="CA">Cash</option>
            <option value="DD">DD</option>
            <option value="CH">Cheque</option>
            <option value="CN">Challan</option>
            <option value="CR">Card</option>
            <option value="OE">On-Line</option>
            <option value="UP">UPI</option>
        </select>
    </div>
    <div>
        <span class="labelStyle">From</span> <input type="text" id="txtFrom" size="10" class="textbox" />
        <span class="labelStyle">To</span> <input type="text" id="txtTo" size="10" class="textbox" /> (dd/mm/yyyy)
        <input type="button" id="btnShow" value="Register" class="buttonStyle" onclick="_showReport()" />
        <input type="button" id="btnTotals" value="Totals by Fee Head" class="buttonStyle" onclick="_showTotals(false)" />
        <input type="button" id="btnStudents" value="Students" class="buttonStyle" onclick="_showTotals(true)" />
    </div>
    <div id="divReport"></div>
</asp:Content>
