<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_schdefaulters" Title="Scholarship Defaulters" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="CBS" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <CBS:coursebranchsemester ID="CourseBranchSemester1" runat="server" />
    Category <asp:DropDownList ID="ddlCategory" runat="server" />
    Batch (0: all) <input type="text" id="txtBatch" value="0" size="5" />
    Academic year (0: all) <input type="text" id="txtAcademicYear" value="0" size="5" />
    <input type="button" class="buttonStyle" value="Search" onclick="_onSearchClick()" />
    <input type="button" class="buttonStyle" value="All Courses" onclick="_onAllClick()" />
    <div id="divReport"></div>
    <script type="text/javascript">
        function _onBodyLoad() { }
        function _onCategoryChange() { _onCancelClick(); }
        function _onCancelClick() { $('#divReport').html(''); }
        // The report takes the category's name, "-" for all.
        function _category() {
            var ddl = $('#<%= ddlCategory.ClientID %>');
            return ddl.val() == '0' ? '-' : ddl.find('option:selected').text();
        }
        function _show(response) { $('#divReport').html(response.value); }
        function _onSearchClick() {
            Feepayments_schdefaulters.SearchReport($('#ddlCourse').val(), $('#ddlBranch').val(), $('#ddlCourse option:selected').text(),
                $('#ddlBranch option:selected').text(), _category(), $('#txtBatch').val(), $('#txtAcademicYear').val(), _show);
        }
        function _onAllClick() {
            Feepayments_schdefaulters.ShowAllReport(_category(), $('#txtAcademicYear').val(), _show);
        }
    </script>
</asp:Content>
