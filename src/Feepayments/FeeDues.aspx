<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_FeeDues" Title="Fee Dues" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="CBS" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

    <script src="../JS/Students.js" type="text/javascript"></script>

    <script type="text/javascript">

function _onBodyLoad()
{
    _fillYears();
}

function RefreshDetails()
{
    document.getElementById('divDues').innerHTML = '';
}

function _fillYears()
{
    Feepayments_FeeDues.FillYears(document.getElementById('ddlCourse').value, function(response)
    {
        document.getElementById('divYears').innerHTML = response.value;
    });
}

function OnGoClick()
{
    var ddlYear = document.getElementById('ddlDuesYear');
    if(ddlYear.selectedIndex == 0)
    {
        alert('Please select year');
        return;
    }
    Feepayments_FeeDues.ShowPreviousDues($('#ddlCourse').val(), $('#ddlBranch').val(), $('#ddlSemester').val(), $('#ddlSection').val(), ddlYear.value, function(response)
    {
        document.getElementById('divDues').innerHTML = response.value;
    });
}

// The checked students' dues under the checked fees.
function _saveDues()
{
    var tbl = document.getElementById('tblDues');
    var arrStudentId = new Array(), arrFeeId = new Array(), arrAmount = new Array();
    for(var i = 1; i < tbl.rows.length; i++)
    {
        var chk = tbl.rows[i].cells[0].getElementsByTagName('input')[0];
        for(var j = 3; chk.checked && j < tbl.rows[0].cells.length; j++)
        {
            if(tbl.rows[0].cells[j].getElementsByTagName('input')[0].checked && tbl.rows[i].cells[j].title != '')
            {
                arrStudentId.push(chk.title);
                arrFeeId.push(tbl.rows[0].cells[j].title);
                arrAmount.push(tbl.rows[i].cells[j].getElementsByTagName('input')[0].value);
            }
        }
    }
    if(arrStudentId.length == 0)
    {
        alert('Please select students and fees');
        return;
    }
    Feepayments_FeeDues.SavePreviousDues(arrStudentId, arrFeeId, arrAmount, document.getElementById('ddlDuesYear').value, function(response)
    {
        alert(response.error ? response.error : response.value);
        OnGoClick();
    });
}

    </script>

    <div class="formHeading">
        Fee Dues
    </div>
    <CBS:coursebranchsemester ID="ctlDefaulters" runat="server" />
    <div id="divYears"></div>
    <div id="divDues"></div>
</asp:Content>
