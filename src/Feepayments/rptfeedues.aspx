<%@ Page Title="" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_rptfeedues" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        function _onBodyLoad() {
            var today = new Date();
            document.getElementById('txtAsOnDate').value = ('0' + today.getDate()).slice(-2) + '/' + ('0' + (today.getMonth() + 1)).slice(-2) + '/' + today.getFullYear();
        }
        function _fillBranchAndYear() {
            Feepayments_rptfeedues.FillBranchAndYear(document.getElementById('ddlCourse').value, function (response) {
                document.getElementById('divBranchYear').innerHTML = response.value;
                _fillFeeTypes();
            });
        }
        function _fillFeeTypes() {
            Feepayments_rptfeedues.ShowFeeTypes(document.getElementById('ddlCourse').value, 0, 'A', function (response) {
                document.getElementById('divFeeTypes').innerHTML = response.value;
            });
        }
        function _showReport() {
            var course = document.getElementById('ddlCourse'), year = document.getElementById('ddlYear');
            var arrYearId = [], arrYearName = [];
            for (var i = 1; i < year.options.length; i++) {
                if (arrYearId.indexOf(year.options[i].value) < 0) {
                    arrYearId.push(year.options[i].value);
                    arrYearName.push(year.options[i].text.split(' (')[0]);
                }
            }
            var selected = year.options[year.selectedIndex];
            Feepayments_rptfeedues.ShowDuesReportNew_VALSAVAN_New(course.value, document.getElementById('ddlBranch').value, 0,
                document.getElementById('ddlRevenueHead').value, document.getElementById('ddlSeatType').value,
                document.getElementById('chkScholars').checked, document.getElementById('chkPermission').checked,
                selected.title || 0, selected.value, selected.text.split(' (')[0], course.options[course.selectedIndex].text,
                arrYearId, arrYearName, document.getElementById('ddlSection').value, document.getElementById('chkDetained').checked,
                document.getElementById('txtAsOnDate').value, document.getElementById('chkTotalDue').checked, function (response) {
                    document.getElementById('divReport').innerHTML = response.value != null ? response.value : response.error;
                });
        }
        function _onCancelClick() {
            document.getElementById('divReport').innerHTML = '';
        }
    </script>
    <table>
        <tr>
            <td>Course</td>
            <td>
                <select id="ddlCourse" onchange="_fillBranchAndYear()">
                    <option value="0">-Select-</option>
                    <% foreach (System.Data.DataRow dr in new NsCAPDAL.CAPAdminDAL().GetCourses(false)[0].Rows) { %>
                    <option value="<%= dr["CourseId"] %>"><%: dr["CourseName"] %></option>
                    <% } %>
                </select>
            </td>
        </tr>
        <tr><td>Branch / Year</td><td><div id="divBranchYear"></div></td></tr>
        <tr><td>Fee Head</td><td><div id="divFeeTypes"></div></td></tr>
        <tr><td>Seat Type</td><td><%= General.FillSeatTypesDropDown("") %></td></tr>
        <tr>
            <td>Section</td>
            <td>
                <select id="ddlSection">
                    <option value="0">-All-</option>
                    <% foreach (System.Data.DataRow dr in new NsCAPDAL.CAPAdminDAL().GetSection().Rows) { %>
                    <option value="<%= dr["SectionId"] %>"><%: dr["SectionName"] %></option>
                    <% } %>
                </select>
            </td>
        </tr>
        <tr><td>As On</td><td><input type="text" id="txtAsOnDate" /></td></tr>
        <tr>
            <td colspan="2">
                <input type="checkbox" id="chkDetained" />Include detained students
                <input type="checkbox" id="chkScholars" />Leave out scholarship students
                <input type="checkbox" id="chkPermission" />Leave out students with a due-date permission
                <input type="checkbox" id="chkTotalDue" />Only students who owe
            </td>
        </tr>
        <tr><td colspan="2"><input type="button" value="Show Dues" class="btnSubmit" onclick="_showReport()" /></td></tr>
    </table>
    <div id="divReport"></div>
</asp:Content>
