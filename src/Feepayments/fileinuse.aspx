<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" Title="File not read" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <div class="formHeading">The file could not be read</div>
    <p>It is not an Excel workbook (.xls, .xlsx), or it is open in another program. Close it and upload it again.</p>
    <a href="javascript:history.back()">Back</a>
</asp:Content>
