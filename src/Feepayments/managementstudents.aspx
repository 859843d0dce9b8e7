<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    Inherits="Feepayments_managementstudents"
    Title="Untitled Page" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="CBS" %>


<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
function _onBodyLoad() { }
function _onShowClick()
{
    Feepayments_managementstudents.ShowStudents($('#ddlCourse').val(), $('#ddlBranch').val(), $('#ddlSemester').val(), 'M',
        function(r) { $('#divStudents').html(r.value); });
}
function _onCancelClick() { $('#divStudents').html(''); }
function _onSaveClick()
{
    var ids = '', amounts = '';
    $('#tblStudents tr:gt(0)').each(function(i) {
        if ($('#txt' + (i + 1)).length == 0) return;
        ids += $(this).children('td').eq(1).text() + ',';
        amounts += $('#txt' + (i + 1)).val() + ',';
    });
    var r = Feepayments_managementstudents.SaveTutionFee(ids, amounts, $('#spnFeeId').text()).value;
    alert(r == '' ? 'Saved' : r);
}
    </script>
    <center>
        <table>
            <tr>
                <td colspan="2" class="headingTd">
                    Fee Description First Year
                </td>
            </tr>
            <tr>
              <td>
                        <CBS:coursebranchsemester ID="CourseBranchSemester1" runat="server" />
        </td></tr>
        <tr>
            <td><input type="button" class="buttonStyle" value="Show" onclick="_onShowClick()"/></td>
        </tr>
        <tr><td><div id="divStudents"></div></td></tr>
    </table>
</center>
</asp:Content>
