<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="managementstudents.aspx.cs" Inherits="Feepayments_managementstudents"
    Title="Untitled Page" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="CBS" %>


<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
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
