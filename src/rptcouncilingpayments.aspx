<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptcouncilingpayments.aspx.cs" Inherits="Feepayments_rptcouncilingpayments" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <table width="100%" class="style24">
        <tr>
            <td align="right">
                Batch
            </td>
            <td>
                :
            </td>
            <td align="left">
                <asp:DropDownList ID="ddlBatch" runat="server">
                </asp:DropDownList></td>
        </tr>
        <tr>
            <td align="right">Course/Branch</td>
            <td>:</td>
            <td align="left"><div style="float:left">
                <asp:DropDownList ID="ddlCourse" runat="server">
                </asp:DropDownList>
                </div>
            </td>
        </tr>
        <tr>
            <td>
            </td>
            <td>
            </td>
            <td align="left">
                <input type="button" id="btnGo" value="GO" style="width: 100px" onclick="togglebtn(this.id)" />
            </td>
        </tr>
        <tr>
            <td colspan="3" align="center">
                <div id="divreport">
                </div>
            </td>
        </tr>
    </table>
</asp:Content>
