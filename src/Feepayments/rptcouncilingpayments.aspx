<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_rptcouncilingpayments" %>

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
                <div id="divBranch" style="float:left"></div>
            </td>
        </tr>
        <tr>
            <td>
            </td>
            <td>
            </td>
            <td align="left">
                <input type="radio" name="rdbReport" id="rdbDD" checked="checked" />By DD
                <input type="radio" name="rdbReport" id="rdbBranch" />By Branch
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
    <script type="text/javascript">
        function _onBodyLoad() {
            _fillBranches();
            $('#btnGo').click(_onGoClick);
        }
        function _course() { return document.getElementById('<%= ddlCourse.ClientID %>').value; }
        function _fillBranches() {
            Feepayments_rptcouncilingpayments.FillBranches(_course(), function (response) {
                document.getElementById('divBranch').innerHTML = response.value;
                _onBranchChange();
            });
        }
        function _onBranchChange(ddl) { document.getElementById('divreport').innerHTML = ''; }
        // All branches go as branch name "", which adds the Branch column.
        function _onGoClick() {
            var batch = document.getElementById('<%= ddlBatch.ClientID %>').value, ddl = document.getElementById('ddlBranch');
            var show = function (response) {
                document.getElementById('divreport').innerHTML = response.value || response.error;
                togglebtn('btnGo');
                ResizeIFrame();
            };
            if (document.getElementById('rdbBranch').checked)
                Feepayments_rptcouncilingpayments.ShowCouncilingPaymentsByBranchGroup(batch, _course(), ddl.value, show);
            else
                Feepayments_rptcouncilingpayments.ShowCouncilingPayments(batch, _course(), ddl.value,
                    ddl.value == 0 ? '' : ddl.options[ddl.selectedIndex].text, show);
        }
    </script>
</asp:Content>
