<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_feereport" Title="Fee Report" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="CBS" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <CBS:coursebranchsemester ID="CourseBranchSemester1" runat="server" IsShowSection="true" />
    Fee head <%= new General().ShowRevenueHeads() %> Seat type <%= General.FillSeatTypesDropDown("") %>
    Batch (0: all) <input type="text" id="txtBatch" value="0" size="5" />
    Year of study (0: all) <input type="text" id="txtYear" value="0" size="2" />
    <input type="checkbox" id="chkExcludeScholar" /> Leave out scholarship students
    <input type="button" class="buttonStyle" value="Show" onclick="_onShowClick()" />
    <div id="divReport"></div>
    <script type="text/javascript">
        function _onBodyLoad() { }
        // Every head when -All- is chosen, else the one chosen.
        function _onShowClick() {
            var head = $('#ddlRevenueHead'), ids = [], names = [];
            head.find(head.val() == '0' ? 'option[value!=0]' : 'option:selected').each(function () {
                ids.push(parseInt(this.value)); names.push($(this).text());
            });
            var seat = $('#ddlSeatType');
            Feepayments_feereport.ShowFeeReport($('#ddlCourse').val(), $('#ddlBranch').val(), $('#ddlSemester').val(), head.val(),
                $('#ddlCourse option:selected').text(), $('#ddlBranch option:selected').text(), $('#ddlSemester option:selected').text(),
                seat.val(), head.find('option:selected').text(), $('#ddlSection').val(), $('#txtBatch').val(), $('#txtYear').val(),
                $('#txtYear').val() == '0' ? '' : 'Year ' + $('#txtYear').val(), $('#chkExcludeScholar').is(':checked'),
                seat.val() == '0' ? '' : seat.find('option:selected').text(), ids, names, 4, function (response) {
                    $('#divReport').html(response.value);
                    // A head's heading spans its cells: 4 (or 3 for Total), twice that when split into student and reimbursed.
                    $("#divReport td[name$='colspan']").each(function () {
                        $(this).attr('colspan', ($(this).text() == 'Total' ? 3 : 4) * ($(this).attr('name') == 'multicolspan' ? 2 : 1));
                    });
                });
        }
    </script>
</asp:Content>
