<%@ Page Title="" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_rptacadamicfeedues" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript" src="../Scripts/Feepayments/rptacadamicfeedues.js"></script>
    <div align="center">
        <table width="100%">
            <tr>
                <td align="right">
                    Course / Branch
                </td>
                <td>
                    :
                </td>
                <td align="left">
                    <asp:DropDownList ID="ddlcourse" runat="server" CssClass="txtBox">
                    </asp:DropDownList>
                    &nbsp;&nbsp;Acadamic Year :
                    <asp:DropDownList ID="ddlyear" runat="server" CssClass="txtBox">
                    </asp:DropDownList>
                    &nbsp;&nbsp;Fee Head : <%= new General().ShowRevenueHeads() %>
                </td>
            </tr>
            <tr>
                <td align="center" colspan="3">
                    <input type="button" value="Get Dues" id="btnSearch" onclick="togglebtn(this.id);getDuesReport();"
                        class="btnSubmit" />
                </td>
            </tr>
        </table>
        <br />
        <table width="95%" cellpadding="0" cellspacing="0">
            <tr>
                <td align="center" valign="top" width="100%">
                    <div id="divreport">
                    </div>
                    <div id="divdetails">
                    </div>
                </td>
            </tr>
        </table>
    </div>
</asp:Content>
