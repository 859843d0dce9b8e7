<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="oldreceipt.aspx.cs" Inherits="Feepayments_oldreceipt" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <div id="divReceipt">
    </div>
</asp:Content>
