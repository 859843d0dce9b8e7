<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_setstudentfee" Title="Student Fees" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
var _slNo = 0, _yearId = 0;
function _onBodyLoad()
{
    Feepayments_setstudentfee.ShowRevenueHeads(function(r) { $('#spnHeads').html(r.value); });
}
function _showFees()
{
    $('#divEdit').hide();
    Feepayments_setstudentfee.ShowStudentFees($('#txtRollNo').val(), true, true, true, function(r) { $('#divFees').html(r.value); });
}
function onAddNewFeeClick(yearId)
{
    _slNo = 0; _yearId = yearId;
    $('#divEdit input[type=text]').val('');
    $('#divEdit').show();
}
function _onStudentFeeEditClick(el, yearId, slNo, revenueId)
{
    var c = $(el).closest('tr').children('td');
    _slNo = slNo; _yearId = yearId;
    $('#spnHeads select').val(revenueId);
    $('#txtActual').val(c.eq(1).text());
    $('#txtAmount').val(c.eq(2).text());
    $('#txtReimburse').val(c.eq(2).attr('name'));
    // With a permission the page shows it first, then the due date.
    var second = c.eq(5).text();
    $('#txtDueDate').val(second != '' ? second : c.eq(4).text());
    $('#txtPermission').val(second != '' ? c.eq(4).text() : '');
    $('#txtRemarks').val(c.eq(6).text());
    $('#txtAcadamicYear').val($(el).closest('tr').attr('name'));
    $('#divEdit').show();
}
function _saveFee()
{
    var amount = $('#txtAmount').val(), actual = $('#txtActual').val();
    var r = Feepayments_setstudentfee.InsertUpdateFee(_slNo, $('#spnHeads select').val(), amount, _yearId, $('#tblStudent').attr('name'),
        $('#txtRollNo').val(), $('#txtDueDate').val(), $('#txtPermission').val(), $('#txtRemarks').val(), $('#chkDetained').attr('checked') ? true : false,
        $('#txtAcadamicYear').val() || 0, $('#txtReimburse').val() || 0, $('input[name=radtype]:checked').val(), actual || amount).value;
    _afterSave(r);
}
function _deleteStudentFee(slNo, revenueId, yearId)
{
    if (confirm('Delete this fee?'))
        _afterSave(Feepayments_setstudentfee.DeleteStudentFee(slNo, $('#tblStudent').attr('name'), revenueId, yearId).value);
}
function _afterSave(r)
{
    if (r == 'SE') { window.location = '../Default.aspx'; return; }
    if (r != '') { alert(r); return; }
    _showFees();
}
    </script>
    <center>
        Roll.No : <input type="text" id="txtRollNo" />
        <input type="button" class="buttonStyle" value="Show" onclick="_showFees()" />
        <div id="divEdit" style="display:none">
            <table>
                <tr><td>Fee Type</td><td><span id="spnHeads"></span></td></tr>
                <tr><td>Fee Amount</td><td><input type="text" id="txtActual" /></td></tr>
                <tr><td>Payable Amount</td><td><input type="text" id="txtAmount" /></td></tr>
                <tr><td>Reimbursed</td><td><input type="text" id="txtReimburse" /></td></tr>
                <tr><td>Due Date (dd/MM/yyyy)</td><td><input type="text" id="txtDueDate" /></td></tr>
                <tr><td>Permission (dd/MM/yyyy)</td><td><input type="text" id="txtPermission" /></td></tr>
                <tr><td>Remarks</td><td><input type="text" id="txtRemarks" /></td></tr>
                <tr><td>Academic Year</td><td><input type="text" id="txtAcadamicYear" /></td></tr>
                <tr><td>Detained</td><td><input type="checkbox" id="chkDetained" /></td></tr>
                <tr><td></td><td><input type="radio" name="radtype" value="C" checked="checked" />Concession
                    <input type="radio" name="radtype" value="A" />Adjustment</td></tr>
                <tr><td></td><td><input type="button" class="buttonStyle" value="Save" onclick="_saveFee()" />
                    <input type="button" class="buttonStyle" value="Cancel" onclick="$('#divEdit').hide()" /></td></tr>
            </table>
        </div>
        <div id="divFees"></div>
    </center>
</asp:Content>
