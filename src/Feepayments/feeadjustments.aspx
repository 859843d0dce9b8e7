<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_feeadjustments" Title="Fee Adjustments" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="CBS" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
var F = Feepayments_feeadjustments;
function _onBodyLoad()
{
    F.FillSeatTypes(function(r) { $('#spnSeatTypes').html(r.value); });
    _fillYears();
}
function _fillYears()
{
    $('#spnFees').html(''); $('#divStudents').html('');
    F.FillYears($('#ddlCourse').val(), function(r) { $('#spnYears').html(r.value); });
}
function _fillFeeTypes()
{
    $('#divStudents').html('');
    F.ShowFeeTypes($('#ddlCourse').val(), $('#ddlYear').val() || 0, $('#ddlSeatType').val(), $('#ddlYear option:selected').attr('title') || 0,
        function(r) { $('#spnFees').html(r.value); });
}
function _onSeatTypeChange() { _fillFeeTypes(); }
function _showStudents()
{
    F.ShowStudents($('#ddlBranch').val(), $('#ddlSemester').val(), 0, $('#ddlFees').val(), $('#ddlSeatType').val(), '', true, true, $('#ddlYear').val(),
        function(r) { $('#divStudents').html(r.value); });
}
function _onHeadCheckBoxClick(chk)
{
    $('#tblStudents input[id^=chk_]').each(function() { this.checked = chk.checked; _onCheckBoxClick(this); });
}
function _onCheckBoxClick(chk)
{
    var i = chk.id.substring(4);
    $('#txt_' + i + ',#txtDate_' + i + ',#txtRemarks_' + i).attr('disabled', !chk.checked);
}
function _checked() { return $('#tblStudents input[id^=chk_]:checked'); }
function _onUpdate()
{
    var nos = '', amounts = '', dates = '', remarks = '';
    _checked().each(function() {
        var i = this.id.substring(4);
        nos += this.title + '~'; amounts += $('#txt_' + i).val() + '~'; dates += $('#txtDate_' + i).val() + '~'; remarks += $('#txtRemarks_' + i).val() + '~';
    });
    _done(F.UpdateFees(nos, amounts, dates, remarks, $('input[name=radtype]:checked').val()).value);
}
function _onDeleteClick()
{
    var nos = '', ids = [];
    _checked().each(function() { nos += this.title + ','; ids.push(this.value); });
    if (confirm('Delete the fee of the students checked?'))
        _done(F.DeleteFees(nos, $('#ddlFees').val(), $('#ddlYear').val(), ids).value);
}
function _done(r)
{
    if (r == 'SE') { window.location = '../Default.aspx'; return; }
    if (r != '') { alert(r); return; }
    _showStudents();
}
function _showFeeTotals()
{
    F.ShowFeeTotals($('#ddlCourse').val(), $('#ddlBranch').val(), $('#ddlSemester').val(), function(r) { $('#divStudents').html(r.value); });
}
function _showStudentFees()
{
    F.ShowStudents($('#ddlCourse').val(), $('#ddlBranch').val(), $('#ddlSemester').val(), function(r) { $('#divStudents').html(r.value); });
}
    </script>
    <center>
        <table>
            <tr><td><CBS:coursebranchsemester ID="CourseBranchSemester1" runat="server" /></td></tr>
            <tr><td>Seat Type <span id="spnSeatTypes"></span> Year <span id="spnYears"></span> Fee <span id="spnFees"></span>
                <input type="button" class="buttonStyle" value="Show" onclick="_showStudents()" />
                <input type="button" class="buttonStyle" value="Fee Totals" onclick="_showFeeTotals()" />
                <input type="button" class="buttonStyle" value="Students' Fees" onclick="_showStudentFees()" /></td></tr>
        </table>
        <div id="divStudents"></div>
    </center>
</asp:Content>
