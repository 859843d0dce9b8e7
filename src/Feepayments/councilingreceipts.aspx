<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_councilingreceipts" Title="Counselling Receipts" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script src="../JS/Students.js" type="text/javascript"></script>
    Course <asp:DropDownList ID="ddlCourse" runat="server" /> Branch <span id="spnBranch"></span>
    Batch <asp:DropDownList ID="ddlBatch" runat="server" />
    <input type="button" class="buttonStyle" value="Students" onclick="_onShowClick()" />
    <input type="button" class="buttonStyle" value="Stored Payments" onclick="_onStoredClick()" /><br />
    DD.No <input type="text" id="txtDDNo" /> DD Date (dd/mm/yyyy) <input type="text" id="txtDDDate" />
    Received on <input type="text" id="txtRecDate" /> Bank <input type="text" id="txtBankName" />
    <input type="button" class="buttonStyle" value="Save" onclick="_onSaveClick()" />
    <div id="divStudents"></div>
    <script type="text/javascript">
        function _val(id) { return document.getElementById(id).value; }
        function _course() { return _val('<%= ddlCourse.ClientID %>'); }
        function _batch() { return _val('<%= ddlBatch.ClientID %>'); }
        function _show(response) { document.getElementById('divStudents').innerHTML = response.value || response.error; }
        function _onBodyLoad() { _fillBranches(); }
        function _fillBranches() {
            Feepayments_councilingreceipts.FillBranches(_course(), function (response) {
                document.getElementById('spnBranch').innerHTML = response.value;
                document.getElementById('divStudents').innerHTML = '';
            });
        }
        function _onShowClick() { Feepayments_councilingreceipts.ShowStudents(_course(), _batch(), _val('ddlBranch'), _show); }
        function _onStoredClick() { Feepayments_councilingreceipts.ShowCouncilingPayments(_course(), _batch(), _val('ddlBranch'), _show); }
        // The checked students: id in the box's title, year in its name, amount in the row's text box.
        function _onSaveClick() {
            var table = document.getElementById('tblStudents'), ids = '', amounts = '', years = '';
            for (var i = 1; table && i < table.rows.length; i++) {
                var inputs = table.rows[i].getElementsByTagName('input');
                if (inputs[0].type == 'checkbox' && inputs[0].title != '' && inputs[0].checked) {
                    ids += inputs[0].title + ','; years += inputs[0].name + ','; amounts += inputs[1].value + ',';
                }
            }
            if (ids == '') {
                alert('Please select students');
                return;
            }
            Feepayments_councilingreceipts.SavePayments(0, _val('txtDDNo'), _val('txtDDDate'), _val('txtRecDate'), _val('txtBankName'),
                ids, amounts, _batch(), years, function (response) {
                    if (response.value != '')
                        alert(response.value || response.error);
                    else
                        _onStoredClick();
                });
        }
        function _onHeadCheckClick(head) {
            for (var i = 1; document.getElementById('chkE_' + i); i++) {
                document.getElementById('chkE_' + i).checked = head.checked;
                _onItemCheckClick(document.getElementById('chkE_' + i));
            }
        }
        // A checked payment's amount can be changed.
        function _onItemCheckClick(box) { document.getElementById(box.id.replace('chkE_', 'txtE_')).disabled = !box.checked; }
        // The checked payments: serial number in the box's cell title, student id in the next cell's.
        function _onUpdateDeleteClick(mode) {
            var students = [], serials = [], amounts = [];
            for (var i = 1; document.getElementById('chkE_' + i); i++) {
                var cell = document.getElementById('chkE_' + i).parentNode;
                if (cell.firstChild.checked) {
                    serials.push(cell.title);
                    students.push(cell.nextSibling.title);
                    amounts.push(_val('txtE_' + i));
                }
            }
            if (students.length == 0) {
                alert('Please select payments');
                return;
            }
            var done = function (response) {
                if (response.value != '')
                    alert(response.value || response.error);
                else
                    _onStoredClick();
            };
            if (mode == 'U')
                Feepayments_councilingreceipts.UpdateCouncilingPayments(students, serials, amounts, done);
            else if (confirm('Delete the selected payments?'))
                Feepayments_councilingreceipts.DeleteCouncilingPayments(students, serials, done);
        }
    </script>
</asp:Content>
