<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    Inherits="Feepayments_feeremainders" Title="Untitled Page" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="CBS" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <CBS:coursebranchsemester ID="CourseBranchSemester1" runat="server" />
    Pay on or before <input type="text" id="txtDueDate" size="10" />
    <input type="checkbox" id="chkExcludeScholars" /> Leave out scholarship students
    <input type="button" class="buttonStyle" value="Show" onclick="_onShowClick()" />
    <div id="divReport"></div>
    <script type="text/javascript">
        function _onCancelClick() { $('#divReport').html(''); }
        function _onShowClick() {
            Feepayments_feeremainders.ShowFeeRamainders($('#ddlCourse').val(), $('#ddlBranch').val(), $('#ddlSemester').val(),
                $('#txtDueDate').val(), $('#chkExcludeScholars').is(':checked'), function (response) { $('#divReport').html(response.value); });
        }
    </script>

    <script language="javascript" type="text/javascript">
        $(document).ready(function() {
            $("#RowSchoolYear,#RowFeeType").hide(); var SolFlag = false;
            $("[id$='gvRemainders'] input[type=checkbox]").click(function() {
                if ($(this).attr("id") == "gvRemainders_chkHead") {
                    if ($(this).attr("checked"))
                        $("[id$='gvRemainders']  input[type=checkbox]").attr("checked", true);
                    else
                        $("[id$='gvRemainders']  input[type=checkbox]").attr("checked", false);
                }
            });

            $("#btnExportRemainders").click(function() {
                SolFlag = false;
                if ($("[id$='gvRemainders'] input[type=checkbox]:checked").length > 1) {
                    SolFlag=confirm("Selected records excel reports and SOLs will be merged. Are you sure to export the selected Student(s) excel reports and SOLs?");
                }
                if (!SolFlag) {
                    $("[id$='gvRemainders'] input[type=checkbox]:checked").each(function() {
                        if ($(this).attr("id") != "gvRemainders_chkHead") {
                            var RemitId = $(this).parent().next().find("span").html()
                            var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                            var SchoolYear = "../Files/ExcelOutputs/" + $("input[type='hidden'][id$='hidSchoolYear']").val();
                            if (FeeTypeId == 0) {
                                window.open('feeremanders.aspx?ExportToExcel=Yes&remitId=' + RemitId);
                            }
                            else {
                                window.open('feeremanders.aspx?ExportToExcel=Yes&remitId=' + RemitId + '&FeeTypeID=' + FeeTypeId + '&SchoolYear=' + SchoolYear);
                            }
                        }
                    });
                }
                if (SolFlag) {
                    var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                    var SchoolYear = "../Files/ExcelOutputs/" + $("input[type='hidden'][id$='hidSchoolYear']").val();
                    window.open('feeremanders.aspx?ExportAllStudentsToSingleExcel=Yes&Sols=Yes&FeeTypeId=' + FeeTypeId + '&SchoolYear=' + SchoolYear);
                }
                return false;
            });
            $("#btnExportAllRemainders").click(function() {
                SolFlag = false;
                if (confirm("All records excel reports and SOLs will be merged. Are you sure to export all Student(s) excel reports and SOLs?")) {
                    var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                    var SchoolYear = "../Files/ExcelOutputs/" + $("input[type='hidden'][id$='hidSchoolYear']").val();
                    window.open('feeremanders.aspx?ExportAllStudentsToSingleExcel=Yes&Sols=Yes&FeeTypeId=' + FeeTypeId + '&SchoolYear=' + SchoolYear);
                }
                return false;
            });
            $("#btnExportSMSRemainders").click(function() {
                SolFlag = false;
                if ($("[id$='gvRemainders'] input[type=checkbox]:checked").length > 1) {
                    SolFlag = confirm("Selected records excel reports and SOLs will be merged as well as SMS message will be send. Are you sure to export the selected Student(s) excel reports and SOLs along with sending SMS messages?!");
                }
                if (!SolFlag) {
                    $("[id$='gvRemainders'] input[type=checkbox]:checked").each(function() {
                        if ($(this).attr("id") != "gvRemainders_chkHead") {
                            var RemitId = $(this).parent().next().find("span").html()
                            var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                            var SchoolYear = "../Files/ExcelOutputs/" + $("input[type='hidden'][id$='hidSchoolYear']").val();
                            var CheId = $("input[type='hidden'][id$='hdCheId']").val();
                            var UserName = $("input[type='hidden'][id$='hidUserName']").val();
                            var StrSenderDetails = "&FeeTypeID=" + FeeTypeId + "&SchoolYear=" + SchoolYear + "&CheId=" + CheId + "&Password=" + Password + "&Username=" + UserName;
                            if (FeeTypeId == 0) {
                                window.open('feeremanders.aspx?ExportToExcel=Yes&SendSMS=Yes&remitId=' + RemitId + StrSenderDetails);
                            }
                            else {
                                window.open('feeremanders.aspx?ExportToExcel=Yes&SendSMS=Yes&remitId=' + RemitId + StrSenderDetails);
                            }
                        }
                    });
                }
                if (SolFlag) {
                    var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                    var SchoolYear = "../Files/ExcelOutputs/" + $("input[type='hidden'][id$='hidSchoolYear']").val();
                    var CheId = $("input[type='hidden'][id$='hdCheId']").val();
                    var UserName = $("input[type='hidden'][id$='hidUserName']").val();
                    window.open('feeremanders.aspx?ExportAllStudentsToSingleExcel=Yes&SendSMS=Yes&Sols=Yes&FeeTypeId=' + FeeTypeId + '&SchoolYear=' + SchoolYear + "&CheId=" + CheId + "&Password=" + Password + "&Username=" + UserName + "&Reason=Outstanding");
                }
                return false;
            });
            $("#btnExportAllSMSRemainders").click(function() {
                SolFlag = false;
                if (confirm("All records excel reports and SOLs will be merged as well as SMS message will be send. Are you sure to export the all Student(s) excel reports and SOLs along with sending SMS messages?!")) {
                    var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                    var SchoolYear = "../Files/ExcelOutputs/" + $("input[type='hidden'][id$='hidSchoolYear']").val();
                    var CheId = $("input[type='hidden'][id$='hdCheId']").val();
                    var UserName = $("input[type='hidden'][id$='hidUserName']").val();
                    window.open('feeremanders.aspx?ExportAllStudentsToSingleExcel=Yes&SendSMS=Yes&Sols=Yes&FeeTypeId=' + FeeTypeId + '&SchoolYear=' + SchoolYear + "&CheId=" + CheId + "&Password=" + Password + "&Username=" + UserName + "&Reason=Outstanding");
                }
                return false;
            });
            $("#btnExportSn").click(function() {
                var sno = "";
                SolFlag = false;
                if ($("[id$='gvRemainders'] input[type=checkbox]:checked").length > 1) {
                    SolFlag = confirm("Selected records excel reports and SOLs will be merged. Are you sure to export the selected Student(s) excel reports and SOLs?");
                }
                if (!SolFlag) {
                    $("[id$='gvRemainders'] input[type=checkbox]:checked").each(function() {
                        if ($(this).attr("id") != "gvRemainders_chkHead") {
                            var RemitId = $(this).parent().next().find("span").html();
                            var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                            var SchoolYear = "../Files/ExcelOutputs/" + $("input[type='hidden'][id$='hidSchoolYear']").val();
                            if (FeeTypeId == 0) {
                                window.open('feeremanders.aspx?ExportToExcelwithSn=Yes&SerialNumber=' + sno + '&remitId=' + RemitId);
                            }
                            else {
                                window.open('feeremanders.aspx?ExportToExcelwithSn=Yes&SerialNumber=' + sno + '&remitId=' + RemitId + '&FeeTypeID=' + FeeTypeId + '&SchoolYear=' + SchoolYear);
                            }
                        }
                    });
                }
                if (SolFlag) {
                    var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                    var SchoolYear = "../Files/ExcelOutputs/" + $("input[type='hidden'][id$='hidSchoolYear']").val();
                    window.open('feeremanders.aspx?ExportAllStudentsToSingleExcelwithSn=Yes&SerialNumber=' + sno + '&Sols=Yes&FeeTypeId=' + FeeTypeId + '&SchoolYear=' +SchoolYear);
                }
                return false;
            });
            $("#btnExportAllSn").click(function() {
                var sno = "";
                SolFlag = false;
                if (confirm("All records excel reports and SOLs will be merged. Are you sure to export all Student(s) excel reports and SOLs?")) {
                    var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                    var SchoolYear = "../Files/ExcelOutputs/" + $("input[type='hidden'][id$='hidSchoolYear']").val();
                    window.open('feeremanders.aspx?ExportAllStudentsToSingleExcelwithSn=Yes&SerialNumber=' + sno + '&Sols=Yes&FeeTypeId=' + FeeTypeId + '&SchoolYear=' +SchoolYear);
                }
                return false;
            });
            $("#btnExportSnSMSRemainders").click(function() {
                var sno = "";
                SolFlag = false;
                if ($("[id$='gvRemainders'] input[type=checkbox]:checked").length > 1) {
                    SolFlag = confirm("Selected records excel reports and SOLs will be merged as well as SMS message will be send. Are you sure to export the selected Student(s) excel reports and SOLs along with sending SMS messages?!");
                }
                if (!SolFlag) {
                    $("[id$='gvRemainders'] input[type=checkbox]:checked").each(function() {
                        if ($(this).attr("id") != "gvRemainders_chkHead") {
                            var RemitId = $(this).parent().next().find("span").html()
                            var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                            var SchoolYear = "../Files/ExcelOutputs/" + $("input[type='hidden'][id$='hidSchoolYear']").val();
                            var CheId = $("input[type='hidden'][id$='hdCheId']").val();
                            var UserName = $("input[type='hidden'][id$='hidUserName']").val();
                            var StrSenderDetails = "&FeeTypeID=" + FeeTypeId + "&SchoolYear=" + SchoolYear + "&CheId=" + CheId + "&Password=" + Password + "&Username=" + UserName;
                            if (FeeTypeId == 0) {
                                window.open('feeremanders.aspx?ExportToExcelwithSn=Yes&SerialNumber=' + sno + '&SendSMS=Yes&remitId=' + RemitId + StrSenderDetails);
                            }
                            else {
                                window.open('feeremanders.aspx?ExportToExcelwithSn=Yes&SerialNumber=' + sno + '&SendSMS=Yes&remitId=' + RemitId + StrSenderDetails);
                            }
                        }
                    });
                }
                if (SolFlag) {
                    var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                    var SchoolYear = "../Files/ExcelOutputs/" + $("input[type='hidden'][id$='hidSchoolYear']").val();
                    var CheId = $("input[type='hidden'][id$='hdCheId']").val();
                    var UserName = $("input[type='hidden'][id$='hidUserName']").val();
                    window.open('feeremanders.aspx?ExportAllStudentsToSingleExcelwithSn=Yes&SerialNumber=' + sno + '&SendSMS=Yes&Sols=Yes&FeeTypeId=' + FeeTypeId + '&SchoolYear=' + SchoolYear + "&CheId=" + CheId + "&Password=" + Password + "&Username=" + UserName + "&Reason=Outstanding");
                }
                return false;
            });
            $("#btnExportAllSnSMSRemainders").click(function() {
                var sno = "";
                SolFlag = false;
                if (confirm("All records excel reports and SOLs will be merged as well as SMS message will be send. Are you sure to export the all Student(s) excel reports and SOLs along with sending SMS messages?!")) {
                    var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                    var SchoolYear = "../Files/ExcelOutputs/" + $("input[type='hidden'][id$='hidSchoolYear']").val();
                    var CheId = $("input[type='hidden'][id$='hdCheId']").val();
                    var UserName = $("input[type='hidden'][id$='hidUserName']").val();
                    window.open('feeremanders.aspx?ExportAllStudentsToSingleExcelwithSn=Yes&SerialNumber=' + sno + '&SendSMS=Yes&Sols=Yes&FeeTypeId=' + FeeTypeId + '&SchoolYear=' + SchoolYear + "&CheId=" + CheId + "&Password=" + Password + "&Username=" + UserName + "&Reason=Outstanding");
                }
                return false;
            });
            $("#btnExportStates").click(function() {
                var sno = "";
                var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                window.open('feeremanders.aspx?ExportToExcel=Yes&States= Yes&SerialNumber=' + sno + '&FeeTypeID=' + FeeTypeId);
                return false;
            });
            $("#btnExportStatesForSpartan").click(function() {
                var sno = "";
                var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                window.open('feeremanders.aspx?ExportToExcel=Yes&StatesForSpartan= Yes&SerialNumber=' + sno + '&FeeTypeID=' + FeeTypeId);
                return false;
            });
            $("#btnExportSMSforDefaulters").click(function() {
                SolFlag = false;
                if (confirm("SMS message will be send to all defaulters as well as Peg will be copied to all sections. Are you sure to copy the peg and to send sms?!")) {
                    var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                    var CheId = $("input[type='hidden'][id$='hdCheId']").val();
                    var UserName = $("input[type='hidden'][id$='hidUserName']").val();
                    window.open('feeremanders.aspx?SendSMSreminders=Yes&SendSMS=Yes&FeeTypeId=' + FeeTypeId + "&CheId=" + CheId + "&Password=" + Password + "&Username=" + UserName + "&Reason=Outstanding");
                }
                return false;
            });
            $("#btnExportAllSMSRemaindersForOthers").click(function() {
                SolFlag = false;
                if (confirm("All records excel reports will be merged as well as SMS message will be send to Parents of the student. Are you sure to export the all Student(s) excel reports along with sending SMS messages to Parents of the student?!")) {
                    var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                    var SchoolYear = "../Files/ExcelOutputs/" + $("input[type='hidden'][id$='hidSchoolYear']").val();
                    var CheId = $("input[type='hidden'][id$='hdCheId']").val();
                    var UserName = $("input[type='hidden'][id$='hidUserName']").val();
                    window.open('feeremanders.aspx?ExportAllStudentsToSingleExcel=Yes&SendSMS=Yes&Sols=No&SMSForOthers=Yes&FeeTypeId=' + FeeTypeId + '&SchoolYear=' + SchoolYear + "&CheId=" + CheId + "&Password=" + Password + "&Username=" + UserName + "&Reason=Outstanding");
                }
                return false;
            });
            $("#btnExportAllSMSRemaindersForOthersExceptSection").click(function() {
                SolFlag = false;
                if (confirm("All records excel reports will be merged as well as SMS message will be send to Parents of the student. Are you sure to export the all Student(s) excel reports along with sending SMS messages to Parents(Exception section:5,6,9,10 AB/CD) of the student?!")) {
                    var FeeTypeId = $("input[type='hidden'][id$='hidFeeTypeId']").val();
                    var SchoolYear = "../Files/ExcelOutputs/" + $("input[type='hidden'][id$='hidSchoolYear']").val();
                    var CheId = $("input[type='hidden'][id$='hdCheId']").val();
                    var UserName = $("input[type='hidden'][id$='hidUserName']").val();
                    window.open('feeremanders.aspx?ExportAllStudentsToSingleExcel=Yes&SendSMS=Yes&Sols=No&SMSForOthersExceptSection=Yes&FeeTypeId=' + FeeTypeId + '&SchoolYear=' + SchoolYear + "&CheId=" + CheId + "&Password=" + Password + "&Username=" + UserName + "&Reason=Outstanding");
                }
                return false;
            });


        });

    </script>

</asp:Content>
