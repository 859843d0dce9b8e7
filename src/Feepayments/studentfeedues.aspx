<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_studentfeedues" Title="Fee Dues" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <div class="headingTd">Fee Dues</div>
    <div id="divDues" runat="server"></div>
</asp:Content>
