<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_govtreceiptsreport" Title="Government Receipts Report" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="CBS" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <CBS:coursebranchsemester ID="CourseBranchSemester1" runat="server" />
    Category <asp:DropDownList ID="ddlCategory" runat="server" />
    <input type="button" class="buttonStyle" value="Show" onclick="_onShowClick()" /><br />
    Proceeding.No <input type="text" id="txtProceedingNo" />
    <input type="button" class="buttonStyle" value="Show Proceeding" onclick="_onProceedingClick()" /><br />
    From (dd/mm/yyyy) <input type="text" id="txtFrom" /> To <input type="text" id="txtTo" />
    <input type="button" class="buttonStyle" value="Proceedings List" onclick="_onProceedingsClick()" />
    Admission <select id="ddlFlag"><option value="A">ALL</option><option value="C">CONVENER</option><option value="M">MANAGEMENT</option></select>
    <input type="button" class="buttonStyle" value="Fee Totals" onclick="_onFeesClick('ShowFeeTotals')" />
    <input type="button" class="buttonStyle" value="Students' Fees" onclick="_onFeesClick('ShowStudents')" />
    <div id="divReport"></div>
    <script type="text/javascript">
        function _val(id) { return document.getElementById(id).value; }
        function _text(id) { var ddl = document.getElementById(id); return ddl.options[ddl.selectedIndex].text; }
        function _show(response) { document.getElementById('divReport').innerHTML = response.value || response.error; }
        function _onBodyLoad() { }
        function _clearData() { document.getElementById('divReport').innerHTML = ''; }
        // The report takes the category's name, "-" for all.
        function _onShowClick() {
            var category = document.getElementById('<%= ddlCategory.ClientID %>');
            Feepayments_govtreceiptsreport.ShowReport(_val('ddlBranch'), _val('ddlSemester'), _text('ddlCourse'), _text('ddlBranch'),
                _text('ddlSemester'), category.selectedIndex == 0 ? '-' : _text(category.id), _show);
        }
        function _onProceedingClick() { Feepayments_govtreceiptsreport.ShowReportByProceedingNo(_val('txtProceedingNo'), _show); }
        function _onProceedingsClick() { Feepayments_govtreceiptsreport.ProceedingsList(_val('txtFrom'), _val('txtTo'), _show); }
        // Fee totals and students' fees take the category's id (0 for all).
        function _onFeesClick(method) {
            Feepayments_govtreceiptsreport[method](_val('ddlCourse'), _val('ddlBranch'), _val('ddlSemester'), _val('ddlFlag'),
                _val('txtFrom'), _val('txtTo'), _val('<%= ddlCategory.ClientID %>'), _show);
        }
    </script>
</asp:Content>
