<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_vidyadeevena" Title="Import Vidya Deevena" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <div class="formHeading">Import Vidya Deevena Amounts</div>
    Academic year <input type="text" id="txtYear" style="width: 50px" />
    Quarter <select id="ddlQuarter"><option value="1">I</option><option value="2">II</option><option value="3">III</option><option value="4">IV</option></select>
    Fee head <%= new General().ShowRevenueHeads() %>
    Released on (dd/mm/yyyy) <input type="text" id="txtReleasedOn" style="width: 80px" /><br />
    Excel file with a sheet vd (studentid, releasedamount) <input type="file" id="fileImport" />
    <input type="button" id="btnImport" value="Import" class="buttonStyle" onclick="_onImportClick()" />
    <div id="divMsg"></div>
    <script type="text/javascript">
        function _onImportClick() {
            var file = document.getElementById('fileImport');
            if (file.value == '' || document.getElementById('ddlRevenueHead').value == '0') {
                alert('Please select the fee head and the file');
                return;
            }
            var formData = new FormData();
            formData.append('ImportFile', file.files[0]);
            $.ajax({ url: 'AjaxUploadHandler.ashx?VD', type: 'POST', data: formData, contentType: false, processData: false, dataType: 'text',
                success: function (response) {
                    if (response.length > 2000) {
                        window.location.href = 'fileinuse.aspx';
                        return;
                    }
                    Feepayments_vidyadeevena.ImportVDAmount(document.getElementById('txtYear').value, document.getElementById('ddlQuarter').value,
                        document.getElementById('ddlRevenueHead').value, response, document.getElementById('txtReleasedOn').value, function (res) {
                            document.getElementById('divMsg').innerHTML = res.value == '' ? 'Amounts imported' : res.value;
                        });
                },
                error: function (jqXHR, textStatus) { alert(textStatus); }
            });
        }
    </script>
</asp:Content>
