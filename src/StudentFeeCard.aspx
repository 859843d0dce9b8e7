<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="StudentFeeCard.aspx.cs"
    Inherits="Feepayments_studentfeecard" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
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
                for (i = document.getElementById('ddlCourses').options.length - 1; i >= 5; i -= 1) {
                    document.getElementById('ddlCourses').options[i] = null;
                }
                for (i = document.getElementById('ddlBranch').options.length - 1; i >= 5; i -= 1) {
                    document.getElementById('ddlBranch').options[i] = null;
                }
                for (i = document.getElementById('ddlBatch').options.length - 1; i >= 5; i -= 1) {
                    document.getElementById('ddlBatch').options[i] = null;
                }
                <span id="spnHead" runat="server">Student Fee Card</span>
                _onShowClick();
                Ajax.onError = onError;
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
                    $.blockUI({ message: '<h3>Loading, please wait...</h3>' });
                    var rslt = Feepayments_StudentFeeCard.ShowStudents(CourseId, Branch, Year, Section, FeeName, AdmissionType).value;
                    $.unblockUI();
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
            }
        });
    </script>

</asp:Content>
