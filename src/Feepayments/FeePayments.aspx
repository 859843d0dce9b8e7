<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="FeePayments" Title="Fee Payments" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <table>
        <tr><td>Roll No</td><td><input type="text" id="txtRollNo" /></td>
            <td>Date of Payment</td><td><input type="text" id="txtDOP" /></td>
            <td><input type="button" id="btnShow" value="Show" onclick="_onShowClick()" /></td></tr>
    </table>
    <div id="divFeePayments"></div>
    <div id="divReceipt"></div>
    <script type="text/javascript">
        function $id(id) { return document.getElementById(id); }
        function amt(s) { return parseFloat(String(s).replace(/,/g, '')) || 0; }
        function FeePaymentsOnLoad() {
            var d = new Date();
            $id('txtDOP').value = ('0' + d.getDate()).slice(-2) + '/' + ('0' + (d.getMonth() + 1)).slice(-2) + '/' + d.getFullYear();
            $id('txtRollNo').focus();
        }
        function _onShowClick() {
            $id('divReceipt').innerHTML = '';
            FeePayments.getFeePaymentDetails($id('txtRollNo').value, true, $id('txtDOP').value, function (res) {
                $id('divFeePayments').innerHTML = res.error ? res.error : res.value;
            });
        }
        function _onCancelClick() { $id('divFeePayments').innerHTML = ''; }
        // A row's cells: 0 check, 1 fee, 6 fine, 7 balance, 9 being paid, 10 revenue, 11 year name, 12 year id.
        function CheckMe(chk) {
            var c = chk.parentNode.parentNode.cells;
            var fine = c[6].getElementsByTagName('input')[0], fee = c[9].getElementsByTagName('input')[0];
            fine.disabled = fee.disabled = !chk.checked;
            fee.value = chk.checked ? amt(c[7].innerText).toFixed(2) : '0.00';
            fine.value = chk.checked ? fine.title : '0.00';
            CalculateSum();
        }
        function SelectMe(txt) { txt.select(); }
        function changeMe(txt) { txt.value = amt(txt.value).toFixed(2); CalculateSum(); }
        function checkedRows() {
            var rows = [], boxes = $id('divfees').getElementsByTagName('input');
            for (var i = 0; i < boxes.length; i++)
                if (boxes[i].type == 'checkbox' && boxes[i].checked) rows.push(boxes[i].parentNode.parentNode);
            return rows;
        }
        function CalculateSum() {
            var rows = checkedRows(), total = 0;
            for (var i = 0; i < rows.length; i++)
                total += amt(rows[i].cells[6].getElementsByTagName('input')[0].value) + amt(rows[i].cells[9].getElementsByTagName('input')[0].value);
            $id('txtTotFee').value = total.toFixed(2);
        }
        function payMethod() {
            for (var i = 1; i <= 7; i++) if ($id('optPayMethod' + i).checked) return $id('optPayMethod' + i).value;
        }
        function showHideDet(opt) {
            $id('tblPaymentModeDet').style.display = opt.value == 'CA' ? 'none' : '';
            $id('tdddhead').innerHTML = opt.nextSibling.nodeValue + ' No.';
        }
        function InsertFeePaymentDetails_callback() {
            var rows = checkedRows();
            if (rows.length == 0) { alert('Select the fees being paid'); return; }
            var ids = '', slnos = '', amounts = '', fines = '', revenues = '', years = '', yearNames = '', names = '', groups = [];
            for (var i = 0; i < rows.length; i++) {
                var c = rows[i].cells, chk = c[0].getElementsByTagName('input')[0];
                ids += chk.name + '|'; slnos += chk.value + '|'; names += c[1].innerText + '|';
                fines += amt(c[6].getElementsByTagName('input')[0].value) + '|';
                amounts += amt(c[9].getElementsByTagName('input')[0].value) + '|';
                revenues += c[10].innerText + '|'; yearNames += c[11].innerText + '|'; years += c[12].innerText + '|';
                groups.push(parseInt(rows[i].getAttribute('name')));
            }
            var bank = $id('drpBank'), mode = payMethod();
            $id('btnSave').disabled = true;
            FeePayments.saveFeePayments_MultipleReceipts($id('txtRollNo').value, $id('txtDOP').value, mode, mode == 'CA' ? -1 : parseInt(bank.value),
                mode == 'CA' ? '' : $id('txtNo').value, mode == 'CA' ? '' : $id('txtBranch').value, mode == 'CA' ? '' : $id('txtDDDate').value,
                ids, amounts, bank.value == '-1' || mode == 'CA' ? '' : bank.options[bank.selectedIndex].text, fines,
                $id('txtRollNo').value + '|' + $id('spnName').innerText + '|' + $id('spnSem').innerText, names, $id('txtReceiptNo').value,
                revenues, years, yearNames, 0, slnos, groups, $id('txtremarks').value, function (res) {
                    if (res.value == 'SE') { alert('Session expired, log in again'); location.href = '../Default.aspx'; return; }
                    $id('divFeePayments').innerHTML = '';
                    $id('divReceipt').innerHTML = res.error ? res.error : res.value;
                    if ($id('tblReport')) { $id('tblReport').style.display = ''; window.print(); }
                });
        }
    </script>
</asp:Content>
