<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_newpayment" Title="New Payment" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <table>
        <tr><td>Roll No</td><td><input type="text" id="txtRollNo" onchange="_onRollNoChange()" /></td>
            <td>Date of Payment</td><td><input type="text" id="txtDate" runat="server" /></td>
            <td><input type="button" value="Show" onclick="_onShowClick()" /></td></tr>
    </table>
    <div id="divStudent"></div>
    <div id="divFees"></div>
    <div><span id="spnWords"></span></div>
    <table>
        <tr><td>Receipt No</td><td><input type="text" id="txtReceiptNo" maxlength="20" /></td></tr>
        <tr><td>Paid by</td><td><input type="radio" name="optPayMethod" value="CA" checked="checked" />Cash
            <input type="radio" name="optPayMethod" value="DD" />DD <input type="radio" name="optPayMethod" value="CH" />Cheque</td></tr>
        <tr><td>DD / Cheque No</td><td><input type="text" id="txtDDNo" /> Date <input type="text" id="txtDDDate" /></td></tr>
        <tr><td>Bank</td><td><asp:DropDownList ID="ddlBank" runat="server" /> Branch <input type="text" id="txtBranch" /></td></tr>
        <tr><td></td><td><input type="button" id="btnSave" value="Save" onclick="_onSaveClick()" /></td></tr>
    </table>
    <div id="divReceipt"></div>
    <script type="text/javascript">
        function $id(id) { return document.getElementById(id); }
        function amt(s) { return parseFloat(String(s).replace(/,/g, '')) || 0; }
        function _onBodyLoad() { $id('txtRollNo').focus(); }
        function _onRollNoChange() {
            Feepayments_newpayment.GetStudentDetails($id('txtRollNo').value, function (res) { $id('divStudent').innerHTML = res.error ? res.error : res.value; });
        }
        function _onShowClick() {
            $id('divReceipt').innerHTML = $id('spnWords').innerHTML = '';
            Feepayments_newpayment.ShowFees($id('txtRollNo').value, $id('<%= txtDate.ClientID %>').value, function (res) {
                $id('divFees').innerHTML = res.error ? res.error : res.value;
            });
        }
        function CheckMe(chk) {
            var i = chk.name, fee = $id('txtfee_' + i), fine = $id('txtfine_' + i);
            fee.disabled = fine.disabled = !chk.checked;
            fee.value = chk.checked ? (amt($id('spnPayble' + i).innerHTML) - amt(fine.value)).toFixed(2) : '0.00';
            CalculateSum();
        }
        function SelectMe(txt) { txt.select(); }
        function changeMe(txt) { txt.value = amt(txt.value).toFixed(2); CalculateSum(); }
        function checkedBoxes() {
            var boxes = [], inputs = $id('tblFees').getElementsByTagName('input');
            for (var i = 0; i < inputs.length; i++) if (inputs[i].type == 'checkbox' && inputs[i].checked) boxes.push(inputs[i]);
            return boxes;
        }
        function CalculateSum() {
            var boxes = checkedBoxes(), total = 0;
            for (var i = 0; i < boxes.length; i++) total += amt($id('txtfee_' + boxes[i].name).value) + amt($id('txtfine_' + boxes[i].name).value);
            $id('txtBeingPaid').value = total.toFixed(2);
            $id('spnWords').innerHTML = Feepayments_newpayment.GetAmountInWords(total.toFixed(2)).value;
        }
        function _onSaveClick() {
            var boxes = checkedBoxes();
            if (boxes.length == 0) { alert('Select the fees being paid'); return; }
            var ids = '', revenues = '', amounts = '', fines = '', years = '', yearNames = '', names = '', mode = 'CA';
            for (var i = 0; i < boxes.length; i++) {
                var n = boxes[i].name, c = boxes[i].parentNode.parentNode.cells, fee = $id('txtfee_' + n);
                ids += boxes[i].title + '|'; revenues += fee.title + '|'; amounts += amt(fee.value) + '|';
                fines += amt($id('txtfine_' + n).value) + '|'; years += c[10].title + '|'; yearNames += c[10].innerHTML + '|';
                names += c[2].innerHTML + '~' + (c[2].getAttribute('title') || '') + '|';
            }
            var opts = document.getElementsByName('optPayMethod');
            for (var i = 0; i < opts.length; i++) if (opts[i].checked) mode = opts[i].value;
            var bank = $id('<%= ddlBank.ClientID %>'), cash = mode == 'CA';
            var res = Feepayments_newpayment.SaveFeePayments($id('txtRollNo').value, $id('<%= txtDate.ClientID %>').value, mode,
                cash ? -1 : parseInt(bank.value), cash ? '' : $id('txtDDNo').value, cash ? '' : $id('txtBranch').value, cash ? '' : $id('txtDDDate').value,
                ids, amounts, cash ? '' : bank.options[bank.selectedIndex].text, fines,
                $id('txtRollNo').value + '|' + $id('spnName').innerHTML + '|' + $id('spnSem').innerHTML, names, $id('txtReceiptNo').value,
                revenues, years, yearNames);
            if (res.error || res.value.indexOf("<div id='tblReport'") != 0) { alert(res.error || res.value || 'Not saved'); return; }
            $id('divFees').innerHTML = '';
            $id('divReceipt').innerHTML = res.value;
            $id('tblReport').style.display = '';
            window.print();
        }
    </script>
</asp:Content>
