<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_govtreceipts" Title="Government Receipts" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="CBS" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script src="../JS/Students.js" type="text/javascript"></script>
    <CBS:coursebranchsemester ID="CourseBranchSemester1" runat="server" />
    Category <asp:DropDownList ID="ddlCategory" runat="server" />
    Batch <input type="text" id="txtBatch" />
    <input type="button" class="buttonStyle" value="Show Students" onclick="_onShowClick()" />
    <div id="divStudents"></div>
    <br />
    Ref.No <input type="text" id="txtRefNo" /> Date (dd/mm/yyyy) <input type="text" id="txtRecDate" />
    Amount <input type="text" id="txtAmount" /><br />
    DD/Cheque.No <input type="text" id="txtDDNo" /> DD Date <input type="text" id="txtDDDate" />
    Bank <asp:DropDownList ID="ddlBank" runat="server" /><br />
    <input type="button" class="buttonStyle" value="Save" onclick="_onSaveClick()" />
    <input type="button" class="buttonStyle" value="Find Receipts" onclick="_onFindClick()" />
    <input type="button" class="buttonStyle" value="Remove Receipt" onclick="_onRemoveClick()" />
    <input type="button" class="buttonStyle" value="New" onclick="_onNewClick()" />
    <div id="divReceipts"></div>
    <div id="divDetails"></div>
    <script type="text/javascript">
        // The receipt being changed (0: a new one) and its lines; lines added to it have AccRefNo 0.
        var serialNo = 0, lines = [];
        function _val(id) { return document.getElementById(id).value; }
        function _onBodyLoad() { }
        function _onShowClick() {
            Feepayments_govtreceipts.ShowStudents(_val('ddlCourse'), _val('ddlBranch'), _val('ddlSemester'),
                _val('<%= ddlCategory.ClientID %>'), _val('txtBatch') || 0, function (response) {
                    document.getElementById('divStudents').innerHTML = response.value;
                });
        }
        function _onCheckBoxClick(box) { OnClickRowCheckBox('tblStudents', 1); }
        // The checked students with an amount: the year's option carries the fee type (title) and revenue head (name).
        function _checkedStudents() {
            var list = [];
            for (var i = 1; document.getElementById('chk' + i); i++) {
                var box = document.getElementById('chk' + i), year = document.getElementById('ddlYear' + i);
                var option = year.options[year.selectedIndex], cells = box.parentNode.parentNode.cells;
                if (box.checked && _val('txt' + i) != '')
                    list.push({ AccRefNo: 0, StudentId: box.title, YearId: option.value, FeeTypeId: option.title,
                        RevenueId: option.getAttribute('name'), Amount: _val('txt' + i), RollNo: cells[2].innerHTML,
                        StudentName: cells[3].innerHTML, YearName: option.text });
            }
            return list;
        }
        function _bank() {
            var ddl = document.getElementById('<%= ddlBank.ClientID %>');
            return ddl.selectedIndex > 0 ? ddl.options[ddl.selectedIndex].text : '';
        }
        function _onSaveClick() {
            if (serialNo > 0) {
                _onUpdateClick();
                return;
            }
            var s = _checkedStudents(), ids = '', amounts = '', years = '', fees = '', revenues = '';
            if (s.length == 0) {
                alert('Please select students and give their amounts');
                return;
            }
            for (var i = 0; i < s.length; i++) {
                ids += s[i].StudentId + ','; amounts += s[i].Amount + '|'; years += s[i].YearId + ',';
                fees += s[i].FeeTypeId + ','; revenues += s[i].RevenueId + ',';
            }
            Feepayments_govtreceipts.SaveReceipts(0, _val('txtAmount'), _val('txtRecDate'), _val('txtRefNo'), ids, amounts, years, fees,
                _val('txtDDNo'), _val('txtDDDate'), _bank(), revenues, _onSaved);
        }
        function _onSaved(response) {
            if (response.value == 'SE')
                alert('Session expired, please log in again');
            else if (response.value != '')
                alert(response.value || response.error);
            else {
                alert('Receipt saved');
                _onNewClick();
                _onFindClick();
            }
        }
        function _onFindClick() {
            Feepayments_govtreceipts.ShowReceipts(_val('txtRefNo'), _val('txtRecDate'), function (response) {
                document.getElementById('divReceipts').innerHTML = response.value || 'No receipts found';
            });
        }
        function _onViewClick(serial, refNo, recDate, amount, ddNo, ddDate, bank) {
            serialNo = serial;
            document.getElementById('txtRefNo').value = refNo;
            document.getElementById('txtRecDate').value = recDate;
            document.getElementById('txtAmount').value = amount;
            document.getElementById('txtDDNo').value = ddNo;
            document.getElementById('txtDDDate').value = ddDate;
            var ddl = document.getElementById('<%= ddlBank.ClientID %>');
            for (var i = 0; i < ddl.options.length; i++)
                if (ddl.options[i].text == bank || i == 0) ddl.selectedIndex = i;
            Feepayments_govtreceipts.ShowReceiptDetails(serial, function (response) {
                lines = response.value;
                _showLines();
            });
        }
        function _showLines() {
            var html = "<table id='tblDetails' class='popupTable' cellspacing='0'><tr class='gvHeaderStyle'><td>Roll.No</td>"
                + "<td>Student Name</td><td>Year</td><td align='right'>Amount</td><td></td></tr>";
            for (var i = 0; i < lines.length; i++)
                html += '<tr><td>' + lines[i].RollNo + '</td><td>' + lines[i].StudentName + '</td><td>' + lines[i].YearName
                    + "</td><td><input type='text' id='txtLine" + i + "' value='" + lines[i].Amount + "'/></td><td>"
                    + (lines[i].AccRefNo > 0 ? "<span class='spanLink' onclick='_onDeleteLineClick(" + i + ")'>Delete</span>" : '') + '</td></tr>';
            document.getElementById('divDetails').innerHTML = html + '</table>';
        }
        // The checked students join the receipt being changed as new lines.
        function _onAddClick() {
            if (serialNo == 0) {
                alert('Please view the receipt to add students to');
                return;
            }
            lines = lines.concat(_checkedStudents());
            _showLines();
        }
        function _onUpdateClick() {
            var refNos = [], amounts = [], students = [], years = [], fees = [], revenues = [];
            for (var i = 0; i < lines.length; i++) {
                refNos.push(lines[i].AccRefNo); amounts.push(_val('txtLine' + i)); students.push(lines[i].StudentId);
                years.push(lines[i].YearId); fees.push(lines[i].FeeTypeId); revenues.push(lines[i].RevenueId);
            }
            Feepayments_govtreceipts.UpdateReceipts(serialNo, _val('txtAmount'), _val('txtRecDate'), _val('txtRefNo'), _val('txtDDNo'),
                _val('txtDDDate'), _bank(), refNos, amounts, students, years, fees, revenues, _onSaved);
        }
        function _onDeleteLineClick(i) {
            var stored = 0;
            for (var j = 0; j < lines.length; j++)
                if (lines[j].AccRefNo > 0) stored++;
            Feepayments_govtreceipts.DeleteStudentReceipt(serialNo, lines[i].StudentId, stored == 1, lines[i].YearId, lines[i].FeeTypeId,
                function (response) {
                    if (response.value != '') {
                        alert(response.value || response.error);
                        return;
                    }
                    lines.splice(i, 1);
                    _showLines();
                    if (stored == 1) {
                        _onNewClick();
                        _onFindClick();
                    }
                });
        }
        function _onRemoveClick() {
            if (serialNo == 0 || !confirm('Remove this receipt?'))
                return;
            Feepayments_govtreceipts.RemoveGovtReceipt(serialNo, function (response) {
                if (response.value != '')
                    alert(response.value || response.error);
                _onNewClick();
                _onFindClick();
            });
        }
        function _onNewClick() {
            serialNo = 0;
            lines = [];
            document.getElementById('divDetails').innerHTML = '';
        }
    </script>
</asp:Content>
