<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="_Default" Title="Login" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <asp:Panel ID="pnlLogin" runat="server" DefaultButton="btnLogin">
        <table>
            <tr><td>User Code</td><td><asp:TextBox ID="txtUserCode" runat="server" /></td></tr>
            <tr><td>Password</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td></tr>
            <tr><td></td><td><asp:Button ID="btnLogin" runat="server" Text="Login" OnClick="btnLogin_Click" /></td></tr>
        </table>
    </asp:Panel>
    <asp:Label ID="lblMessage" runat="server" />
</asp:Content>
