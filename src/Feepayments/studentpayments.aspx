<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_studentpayments" Title="Student Payments" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <input type="hidden" id="hdnType" runat="server" />
    Roll No <input type="text" id="txtRollNo" /> <input type="button" class="buttonStyle" value="Show" onclick="_onShowClick()" />
    <div id="divReport"></div>
    <script type="text/javascript">
        // A student (or ?pt=) sees the payments of the roll number in hdnType at once.
        function _onBodyLoad() {
            var rollNo = document.getElementById('<%= hdnType.ClientID %>').value;
            if (rollNo != '') {
                document.getElementById('txtRollNo').value = rollNo;
                _onShowClick();
            }
        }
        function _onShowClick() {
            Feepayments_studentpayments.ShowPaymentsReport(document.getElementById('txtRollNo').value, function (response) {
                document.getElementById('divReport').innerHTML = response.value;
            });
        }
    </script>
</asp:Content>
