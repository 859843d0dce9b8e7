<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_dueslist" Title="Fee Dues Abstract" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        var ddlCourse = '<%= ddlCourse.ClientID %>';
        function _show(id) { return function (res) { document.getElementById(id).innerHTML = res.error ? res.error : res.value; }; }
        // A new course (or Cancel) clears the reports and lists the course's batches.
        function _onCancelClick() {
            document.getElementById('divReport').innerHTML = '';
            document.getElementById('divDetails').innerHTML = '';
            Feepayments_dueslist.FillBatches(parseInt(document.getElementById(ddlCourse).value), _show('spnBatch'));
        }
        function _onShowClick() {
            var course = document.getElementById(ddlCourse);
            var courseId = parseInt(course.value), courseName = course.options[course.selectedIndex].text;
            var batch = parseInt(document.getElementById('ddlBatch').value);
            var heads = document.getElementById('spnHeads').getElementsByTagName('select')[0];
            var revenueId = parseInt(heads.value), revenueHead = heads.options[heads.selectedIndex].text;
            var detained = document.getElementById('chkDetained').checked;
            var report = document.getElementById('ddlReport').value;
            document.getElementById('divDetails').innerHTML = '';
            if (report == 'all')
                Feepayments_dueslist.ShowAllDuesList(document.getElementById('chkExcludeScholar').checked, _show('divReport'));
            else if (report == 'year')
                Feepayments_dueslist.ShowDuesListByYear(courseId, batch, _show('divReport'));
            else if (report == 'branch')
                Feepayments_dueslist.ShowBranchAbstractDues(courseId, courseName, _show('divReport'));
            else if (courseId > 0 && batch > 0 && parseInt(course.options[course.selectedIndex].getAttribute('name')) > 1)
                Feepayments_dueslist.ShowBranchesDuesList_New(courseId, revenueId, batch, courseName, revenueId == 0 ? '-' : revenueHead, detained, _show('divReport'));
            else {
                var ids = [], names = [];
                for (var i = 1; i < course.options.length; i++)
                    if (courseId == 0 || i == course.selectedIndex) {
                        ids.push(parseInt(course.options[i].value));
                        names.push(course.options[i].text);
                    }
                Feepayments_dueslist.ShowDuesList_New(courseId, ids, names, revenueId, revenueId == 0 ? '-All-' : revenueHead, batch, detained, _show('divReport'));
            }
        }
        function _showDetailedReport(courseId, branchId, semesterId, seatTypeId, feeTypeId, yearId, scholar, includedetained) {
            Feepayments_dueslist.ShowDetailedReport(courseId, branchId, semesterId, seatTypeId, feeTypeId, yearId, scholar, includedetained, _show('divDetails'));
        }
        window.onload = function () {
            Feepayments_dueslist.ShowRevenueHeads(_show('spnHeads'));
            _onCancelClick();
        };
    </script>
    <table>
        <tr>
            <td>Course</td>
            <td><asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList></td>
            <td>Batch</td>
            <td><span id="spnBatch"></span></td>
            <td>Head</td>
            <td><span id="spnHeads"></span></td>
        </tr>
        <tr>
            <td>Report</td>
            <td>
                <select id="ddlReport">
                    <option value="abstract">Dues abstract</option>
                    <option value="all">All courses by head</option>
                    <option value="year">By batch and year</option>
                    <option value="branch">Branch abstract</option>
                </select>
            </td>
            <td colspan="4">
                <input type="checkbox" id="chkDetained" /><label for="chkDetained">Include detained</label>
                <input type="checkbox" id="chkExcludeScholar" /><label for="chkExcludeScholar">Exclude scholars</label>
                <input type="button" id="btnShow" value="Show" onclick="_onShowClick()" />
            </td>
        </tr>
    </table>
    <div id="divReport"></div>
    <div id="divDetails"></div>
</asp:Content>
