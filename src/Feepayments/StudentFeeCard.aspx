<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Feepayments_studentfeecard" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
                <span id="spnHead" runat="server">Student Fee Card</span>
    Roll No <input type="text" id="txtRollNo" /> <input type="button" class="buttonStyle" value="Show" onclick="GetStudents()" />
    <div id="divStudents"></div>
<script language="javascript" type="text/javascript">
    $(document).ready(function() {
        if ($("#<%=spnHead.ClientID%>").attr("name") != '') {
            $(".buttonStyle").attr("disabled", true);
            $("#txtRollNo").val($("#<%=spnHead.ClientID%>").attr("name"));
                var res = $("#txtRollNo").val().split("/");
                var Branch = res[2];
                var year = res[3];
                var section = res[4];
                var adtype = res[7];
                GetStudents();
            }
        });
                function onError(request) {
                    alert('Error');
                }
                function GetStudents() {
                    var CourseId = $("#ddlCourses").val();
                    var Branch = $("#ddlBranch").val();
                    var AdmissionType = $("#ddlAdmissionType").val();
                    var Year = $("#ddlBatch").val();
                    var Section = $("#txtSection").val();
                    var FeeName = $("#ddlTutionFee").val();
                    var rslt = Feepayments_studentfeecard.ShowFeeCardReport($("#txtRollNo").val()).value;
                    if (rslt != null && rslt != "undefined") {
                        try {
                            json = rslt;
                            if (typeof json != 'object')
                                json = eval('(' + rslt + ')');
                            if (json[0] == -333) {
                                alert('Request timeout.Please Login again.');
                                window.parent.location.href = "SessionTimeout.aspx";
                            }
                            else
                                $("#divStudents").html(json);
                        }
                        catch (e) {
                            $("#divStudents").html(rslt);
                        }
                    }
                    else {
                        alert(e.Message);
                    }
                }
    </script>

</asp:Content>
