<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_duedatepermission" Title="Due Date Permissions" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="CBS" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <CBS:coursebranchsemester ID="CourseBranchSemester1" runat="server" />
    Permission up to (dd/mm/yyyy) <input type="text" id="txtPermissionDate" />
    <input type="button" id="btnGo" class="buttonStyle" value="GO" onclick="_onGoClick()" />
    <div id="divReport"></div>
    <script type="text/javascript">
        function _onGoClick() {
            Feepayments_duedatepermission.ShowPermissionStudents(document.getElementById('ddlCourse').value,
                document.getElementById('ddlBranch').value, document.getElementById('ddlSemester').value,
                document.getElementById('txtPermissionDate').value, function (response) {
                    document.getElementById('divReport').innerHTML = response.value;
                });
        }
    </script>
</asp:Content>
