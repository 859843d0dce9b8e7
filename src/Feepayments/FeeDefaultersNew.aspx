<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_FeeDefaultersNew" Title="Fee Defaulters" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="CBS" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

    <script type="text/javascript">

function _onBodyLoad()
{
    getFeeType();
}

function RefreshDetails()
{
    document.getElementById('divReport').innerHTML = '';
}

function getFeeType()
{
    Feepayments_FeeDefaultersNew.GetFeeTypeByCourse($('#ddlCourse').val(), $('#ddlSemester').val(), function(response)
    {
        document.getElementById('spnFeeTypes').innerHTML = response.value;
    });
}

function _text(id)
{
    return $('#' + id + ' option:selected').text();
}

function _showReport(response)
{
    document.getElementById('divReport').innerHTML = response.value;
}

function _showDefaulters()
{
    var seatType = $('#ddlSeattype').val();
    Feepayments_FeeDefaultersNew.ShowFeeDefaultersList($('#ddlCourse').val(), $('#ddlBranch').val(), $('#ddlSemester').val(), $('#ddlSection').val(),
        seatType, $('#ddlFeeTypes').val(), _text('ddlCourse'), _text('ddlBranch'), _text('ddlSemester'), seatType == 'A' ? '' : _text('ddlSeattype'), true, _showReport);
}

function _showAllDefaulters()
{
    Feepayments_FeeDefaultersNew.ShowAllDefaultersList(true, _showReport);
}

function _sendSMS(names, phones)
{
    var feeName = document.getElementById('ddlFeeTypes').selectedIndex > 0 ? _text('ddlFeeTypes') : 'the fee dues';
    Feepayments_FeeDefaultersNew.SendSMS(names, phones, feeName, function(response)
    {
        document.getElementById('divSMS').innerHTML = response.error ? response.error : 'SMS sent. Not sent to:' + response.value;
    });
}

    </script>

    <div class="formHeading">
        Fee Defaulters
    </div>
    <CBS:coursebranchsemester ID="ctlDefaulters" runat="server" />
    <span class="style24">SEAT TYPE</span>
    <select id="ddlSeattype" onchange="RefreshDetails()">
        <option value="A">ALL</option>
        <option value="G">GENERAL</option>
        <option value="C">CONVENER</option>
        <option value="M">MANAGEMENT</option>
        <option value="F">FREE</option>
        <option value="S">SPOT</option>
    </select>
    <span class="style24">FEE</span> <span id="spnFeeTypes"></span>
    <input type="button" class="buttonStyle" value="Show" onclick="_showDefaulters()" />
    <input type="button" class="buttonStyle" value="All Defaulters" onclick="_showAllDefaulters()" />
    <div id="divReport"></div>
    <div id="divSMS"></div>
</asp:Content>
