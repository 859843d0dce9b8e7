<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_rptfeeadjustments" Title="Fee Adjustments Report" %>

<%@ Register Src="~/WUCCourseBranch.ascx" TagName="WUCCourseBranch" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
var R = Feepayments_rptfeeadjustments;
function _onBodyLoad()
{
    R.FillSeatTypes(function(r) { $('#spnSeatTypes').html(r.value); });
    _fillFeeTypes();
}
function _fillFeeTypes()
{
    R.ShowFeeTypes($('#__ddlCourse').val(), $('#__ddlSem').val(), $('#ddlSeatType').val() || '0', function(r) { $('#spnFeeTypes').html(r.value); });
}
function _onSeatTypeChange() { _onCancelClick(); }
function _onCancelClick() { $('#divReport').html(''); }
// The options of a select (all but the "-All-"/"-Select-" one, or the one chosen) as ids and names.
function _options(id, ids, names)
{
    $('#' + id + ' option').each(function() {
        if (this.value > 0 && ($('#' + id).val() == 0 || this.selected)) { ids.push(this.value); names.push($(this).text()); }
    });
}
function _showReport()
{
    var c = $('#__ddlCourse').val(), b = $('#__hdnBranchId').val(), s = $('#__ddlSem').val(), f = $('#ddlRevenueHead').val() || 0,
        st = $('#ddlSeatType').val() || 0, type = $('#ddlAdjustment').val(), kind = $('#ddlReport').val();
    var show = function(r) { $('#divReport').html(r.value); };
    if (kind == 'F') R.ShowFeeAdjustmentsReport(c, b, s, f, st, show);
    else if (kind == 'Y') R.ShowFeeAdjustmentsReportNew(c, b, s, f, st, type, show);
    else if (kind == 'H') R.ShowFeeAdjustmentsHistory(c, b, s, f, st, type, show);
    else
    {
        var bIds = [], bNames = [], sIds = [], sNames = [];
        _options('__ddlBranch', bIds, bNames);
        _options('__ddlSem', sIds, sNames);
        R.ShowDeletedHistory(c, b, s, st, f, $('#__ddlCourse option:selected').text(), bIds, sIds, bNames, sNames, kind, show);
    }
}
    </script>
    <center>
        <table>
            <tr><td><uc1:WUCCourseBranch ID="WUCCourseBranch1" runat="server" /></td></tr>
            <tr><td>Seat Type <span id="spnSeatTypes"></span> Fee Type <span id="spnFeeTypes"></span>
                <select id="ddlAdjustment"><option value="-">-All-</option><option value="C">Concession</option><option value="A">Adjustment</option></select>
                <select id="ddlReport"><option value="F">Adjustments</option><option value="Y">Year-wise</option><option value="H">History</option>
                    <option value="D">Deleted Fees</option><option value="I">Inserted Fees</option></select>
                <input type="button" class="buttonStyle" value="Show" onclick="_showReport()" /></td></tr>
        </table>
        <div id="divReport"></div>
    </center>
</asp:Content>
