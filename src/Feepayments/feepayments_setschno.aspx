<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" Title="Untitled Page" CodeFile="setschno.aspx.cs" Inherits="Feepayments_setschno" %>
<%@ Register Src="~/WUCCourseBranch.ascx" TagName="WUCCourseBranch" TagPrefix="uc1" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
        <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr align="center">
            <td>
                <uc1:WUCCourseBranch ID="WUCCourseBranch1" runat="server" />
            </td>
        </tr>
        
        <tr>
            <td style="height:5px"></td>
        </tr>
    </table>
    
</asp:Content>
