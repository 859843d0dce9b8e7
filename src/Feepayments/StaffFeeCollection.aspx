<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_StaffFeeCollection" Title="Fee Collection by Staff" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
function _onBodyLoad()
{
    document.getElementById('txtFrom').focus();
}

// The detailed report, of the staff member chosen in its list ("-All-" is everyone).
function _showReport()
{
    var staff = document.getElementById('ddlstaff');
    var code = (staff == null || staff.value == '-') ? '' : staff.value;
    Feepayments_StaffFeeCollection.FeeCollectionReport(document.getElementById('txtFrom').value, document.getElementById('txtTo').value, code, _showReport_CallBack);
}

function _showCumulative()
{
    Feepayments_StaffFeeCollection.FeeCollectionReport_Cumulative(document.getElementById('txtFrom').value, document.getElementById('txtTo').value, _showReport_CallBack);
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

    <div class="formHeading">Fee Collection by Staff</div>
    <div>
        <span class="labelStyle">From</span> <input type="text" id="txtFrom" size="10" class="textbox" />
        <span class="labelStyle">To</span> <input type="text" id="txtTo" size="10" class="textbox" /> (dd/mm/yyyy)
        <input type="button" id="btnShow" value="Show" class="buttonStyle" onclick="_showReport()" />
        <input type="button" id="btnCumulative" value="Cumulative" class="buttonStyle" onclick="_showCumulative()" />
    </div>
    <div id="divReport"></div>
</asp:Content>
