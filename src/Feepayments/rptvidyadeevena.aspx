<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_rptvidyadeevena" Title="Vidya Deevena Report" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <div class="formHeading">Vidya Deevena</div>
    Academic year <input type="text" id="txtYear" style="width: 50px" />
    Quarter <select id="ddlQuarter"><option value="1">I</option><option value="2">II</option><option value="3">III</option><option value="4">IV</option></select>
    From (dd/mm/yyyy) <input type="text" id="txtFrom" style="width: 80px" />
    To <input type="text" id="txtTo" style="width: 80px" />
    <input type="checkbox" id="chkNotPaid" />Not paid list
    <input type="button" id="btnGo" value="GO" class="buttonStyle" onclick="_onGoClick()" />
    <div id="divReport"></div>
    <script type="text/javascript">
        function _onGoClick() {
            Feepayments_rptvidyadeevena.GetVDDetails(document.getElementById('txtYear').value, document.getElementById('ddlQuarter').value,
                document.getElementById('txtFrom').value, document.getElementById('txtTo').value, document.getElementById('chkNotPaid').checked,
                function (response) {
                    if (response.value == 'SE') {
                        window.location.href = '../Default.aspx';
                        return;
                    }
                    var rows = JSON.parse(response.value), html = "<table class='popupTable' cellspacing='0' id='tblVD'>";
                    if (rows.length == 0) {
                        document.getElementById('divReport').innerHTML = 'No data found';
                        return;
                    }
                    for (var i = -1; i < rows.length; i++) {
                        html += i < 0 ? "<tr class='gvHeaderStyle'><td>Sl.No</td>" : '<tr><td>' + (i + 1) + '</td>';
                        for (var col in rows[0])
                            html += '<td>' + (i < 0 ? col : $('<div/>').text(rows[i][col] == null ? '' : rows[i][col]).html()) + '</td>';
                        html += '</tr>';
                    }
                    document.getElementById('divReport').innerHTML = html + '</table>';
                });
        }
    </script>
</asp:Content>
