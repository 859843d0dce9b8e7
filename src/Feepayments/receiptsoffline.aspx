<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_receiptsoffline" Title="Import Offline Receipts" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <div class="formHeading">Import Offline Receipts</div>
    <input type="radio" id="_rdbF1" name="format" checked="checked" /><span class="labelStyle">Format 1: a row per fee (ReceiptNo, RollNo, ReceiptDate, PayMode, DDNo, DDDate, Bank, Branch, Year, FeeType, Amount)</span><br />
    <input type="radio" id="_rdbF2" name="format" /><span class="labelStyle">Format 2: a row per receipt (RollNo, ReceiptNo, Year, ReceiptDate, PayMode, DDNo, DDDate, Bank, Branch, one more column, then a column per fee type)</span><br />
    <input type="file" id="_hdnImport" style="width: 300px" />
    <input type="button" id="_btnUpload" value="Upload" class="buttonStyle" onclick="_onUploadClick()" />
    <div id="_divData"></div>
    <div id="_divMsg"></div>
    <div id="_divHeads"></div>
    <script type="text/javascript">
        function _onBodyLoad() {
            Feepayments_receiptsoffline.showYearsAndHeads(function (response) {
                document.getElementById('_divHeads').innerHTML = response.value;
            });
        }

        function _onUploadClick() {
            var file = document.getElementById('_hdnImport');
            if (file.value == '') {
                alert('Please select file');
                return;
            }
            var formData = new FormData();
            formData.append('ImportFile', file.files[0]);
            $.ajax({ url: 'AjaxUploadHandler.ashx?FR', type: 'POST', data: formData, contentType: false, processData: false, dataType: 'text',
                success: function (response) {
                    if (response.length > 2000) {
                        window.location.href = 'fileinuse.aspx';
                        return;
                    }
                    document.getElementById('_divData').innerHTML = response;
                },
                error: function (jqXHR, textStatus) { alert(textStatus); }
            });
        }

        function ImportFromFile() {
            var sheet = document.getElementById('_ddlsheet');
            if (sheet.selectedIndex == 0) {
                alert('Please select sheet name');
                return;
            }
            var name = document.getElementById('_hdnImport').value;
            var extension = name.substring(name.lastIndexOf('.')).toLowerCase();
            var callback = function (response) {
                document.getElementById('_divData').innerHTML = '';
                if (response.value == 'SE')
                    window.location.href = '../Default.aspx';
                else if (response.value == '')
                    document.getElementById('_divMsg').innerHTML = 'Receipts imported';
                else
                    document.getElementById('_divMsg').innerHTML = response.value;
            };
            if (document.getElementById('_rdbF1').checked)
                Feepayments_receiptsoffline.ImportFeeReceipts_F1(extension, sheet.value, callback);
            else
                Feepayments_receiptsoffline.ImportFeeReceipts_F2(extension, sheet.value, callback);
        }
    </script>
</asp:Content>
