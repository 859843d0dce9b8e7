<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_certificate" Title="Certificate Fees" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
function _onBodyLoad()
{
    document.getElementById('txtRollNo').focus();
}

function _showStudent()
{
    document.getElementById('divEntry').style.display = 'none';
    Feepayments_certificate.ShowStudentDetails(document.getElementById('txtRollNo').value, true, true, true, function(response)
    {
        document.getElementById('divStudent').innerHTML = response.value;
    });
}

function _showEntry(serialNo, certificate, date, amount, remarks)
{
    document.getElementById('hdnSerialNo').value = serialNo;
    document.getElementById('ddlCertificate').value = certificate;
    document.getElementById('txtDate').value = date;
    document.getElementById('txtAmount').value = amount;
    document.getElementById('txtRemarks').value = remarks;
    document.getElementById('divEntry').style.display = 'block';
}

function _onNewClick()
{
    _showEntry(0, 'T', '', '', '');
}

// m: the receipt's row in tblData (1 is the first after the heading).
function _onEditClick(m)
{
    var cells = document.getElementById('tblData').rows[m].cells;
    _showEntry(cells[0].textContent, cells[1].textContent, cells[2].textContent, cells[3].textContent, cells[4].textContent);
}

function _onDeleteClick(serialNo)
{
    if (!confirm('Delete this receipt?'))
        return;
    var result = Feepayments_certificate.DeleteCertificateReceipt(serialNo).value;
    if (result != '')
        alert(result);
    _showStudent();
}

function _onSaveClick()
{
    var result = Feepayments_certificate.SaveCertificateReceipt(document.getElementById('hdnSerialNo').value, document.getElementById('spnId').innerHTML,
        document.getElementById('ddlCertificate').value, document.getElementById('txtAmount').value, document.getElementById('txtRemarks').value,
        document.getElementById('txtDate').value);
    if (result.error != null)
        alert(result.error);
    else if (result.value != '')
        alert(result.value);
    else
        _showStudent();
}

function _onCancel1Click()
{
    document.getElementById('divStudent').innerHTML = '';
    document.getElementById('divEntry').style.display = 'none';
}
    </script>

    <div class="formHeading">Certificate Fees</div>
    <div>
        <span class="labelStyle">Roll No</span> <input type="text" id="txtRollNo" class="textbox" />
        <input type="button" id="btnShow" value="Show" class="buttonStyle" onclick="_showStudent()" />
    </div>
    <div id="divStudent"></div>
    <div id="divEntry" style="display: none">
        <input type="hidden" id="hdnSerialNo" value="0" />
        <span class="labelStyle">Certificate</span>
        <select id="ddlCertificate" class="dropdown">
            <option value="T">Transfer Certificate</option>
            <option value="S">Study Certificate</option>
            <option value="B">Bonafide Certificate</option>
            <option value="C">Conduct Certificate</option>
            <option value="M">Migration Certificate</option>
        </select>
        <span class="labelStyle">Date</span> <input type="text" id="txtDate" size="10" class="textbox" /> (dd/mm/yyyy)
        <span class="labelStyle">Amount</span> <input type="text" id="txtAmount" size="8" class="textbox" />
        <span class="labelStyle">Remarks</span> <input type="text" id="txtRemarks" class="textbox" />
        <input type="button" id="btnSave" value="Save" class="buttonStyle" onclick="_onSaveClick()" />
    </div>
</asp:Content>
