<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_newreceipt" Title="New Receipt" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <table>
        <tr><td>Roll No</td><td><input type="text" id="txtRollNo" onchange="_onRollNoChange()" /></td></tr>
        <tr><td>Name</td><td><span id="spnName"></span></td></tr>
        <tr><td>Course</td><td><span id="spnCourse"></span></td></tr>
        <tr><td>Category</td><td><span id="spnCat"></span></td></tr>
        <tr><td>Section</td><td><span id="spnSection"></span></td></tr>
        <tr><td>Amount</td><td><input type="text" id="txtAmount" onchange="_onAmountChange()" /></td></tr>
        <tr><td></td><td><span id="spnWords"></span></td></tr>
    </table>
    <script type="text/javascript">
        function $id(id) { return document.getElementById(id); }
        function _onBodyLoad() { $id('txtRollNo').focus(); }
        function _onRollNoChange() {
            Feepayments_newreceipt.GetStudentDetails($id('txtRollNo').value, function (res) {
                var d = (res.value || ',,,').split(',');
                $id('spnName').innerHTML = d[0]; $id('spnCourse').innerHTML = d[1]; $id('spnCat').innerHTML = d[2]; $id('spnSection').innerHTML = d[3];
            });
        }
        function _onAmountChange() {
            Feepayments_newreceipt.GetAmountInWords($id('txtAmount').value, function (res) { $id('spnWords').innerHTML = res.error ? res.error : res.value; });
        }
    </script>
</asp:Content>
