<%@ Page Title="" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptacadamicfeedues.aspx.cs" Inherits="Feepayments_rptacadamicfeedues" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<table>
<tr>
    <td align="left"><asp:DropDownList ID="ddlcourse" runat="server"></asp:DropDownList></td>
</tr>
<tr>
    <td align="right">Acadamic Year:</td>
    <td align="left"><asp:DropDownList ID="ddlyear" runat="server"></asp:DropDownList></td>
</tr>
</table>
</asp:Content>
