<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    Inherits="Feepayments_setschno" Title="Set Scholarship.No" %>

<%@ Register Src="../WUCCourseBranch.ascx" TagName="WUCCourseBranch" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

    <script src="../JS/Students.js" type="text/javascript"></script>

    <script src="../JS/AjaxRequest1.js" type="text/javascript"></script>

    <script type="text/javascript">

var _divstudents,_hdnFileExtension;

function onBodyLoad()
{
    ResizeIFrame();
    _divstudents = document.getElementById('_divstudents'); 
    _hdnFileExtension = document.getElementById('__hdnFileExtension');
}

function _showStudents()
{
    var courseid = document.getElementById('__ddlCourse').value;
    var branchid = document.getElementById('__hdnBranchId').value;
    var semid = document.getElementById('__ddlSem').value;
    
    if(courseid == 0)
    {
        alert('please select course');
        document.getElementById('__ddlCourse').focus();
        return;
    }
    if(semid == 0)
    {
        alert('please select semester');
        document.getElementById('__ddlSem').focus();
        return;
    }
    
    _showProgressImage(_imgprogress);
    $("#__btnNext").attr("disabled","disabled");
    Feepayments_setschno.ShowScholarStudents(courseid,branchid,semid,ShowStudents_CallBack);
}

function ShowStudents_CallBack(response)
{
    _divstudents.innerHTML = '';
    var ret = response.value;
    if(ret == '')
    {
        alert('Sorry, database error');
    }    
    _divstudents.innerHTML = ret;
    ResizeIFrame();
    HideProgressImage(_imgprogress);
    $("#__btnNext").removeAttr("disabled");
    return;
}

function onSaveClick()
{
    document.getElementById("_divMsg").innerHTML = '';
    var tbl = document.getElementById("tblStudents");
    var rows = tbl.rows.length;
    if(rows=='1')
    {
        alert('Sorry, no students to mark attendance');
        return;
    }
    
    if(confirm('Do you want to save?'))
    {
        var chkid;
        var txtAppNoId;
        var rollno;
        var appno;
        var count=0;
        var arrRno = new Array();
        var arrAppno = new Array();
        
        for(var i=1;i<rows-1;i++)
        {
            if(tbl.rows[i].cells[1].getElementsByTagName('input')[0])
            {
                chkid = tbl.rows[i].cells[1].getElementsByTagName('input')[0];
                if(chkid.checked == true)
                {
                    txtAppNoId = tbl.rows[i].cells[4].getElementsByTagName('input')[0];
                    rollno = tbl.rows[i].cells[2].innerHTML;
                    appno = txtAppNoId.value;
                    if(appno == '')
                    {
                        alert(rollno + ' row is selected, please give application.no');
                        txtAppNoId.focus();
                        return false;
                    }
                    arrRno[count] = rollno;
                    arrAppno[count] = appno;
                    count += 1;                    
                }
            }
        }
        if(count == 0)
        {
            alert('Please select atleast one student');
            return;
        }
        _showProgressImage(_imgprogress);
        $("#_btnSave").attr("disabled","disabled");
        $("#__btnNext").attr("disabled","disabled");
        Feepayments_setschno.SaveApplicationNo(arrRno,arrAppno,document.getElementById('_rdbno').checked,SaveApplicationNo_CallBack);
    }
}

function SaveApplicationNo_CallBack(response)
{
    var ret = response.value;
    HideProgressImage(_imgprogress);
    $("#_btnSave").removeAttr("disabled");
    $("#__btnNext").removeAttr("disabled");
    if(ret != '')
    {
        alert(ret);
    }
    else
    {
        alert('Application.nos successfully saved');
    }
    return;
}

function ImportData()
{
    var _import = document.getElementById('_hdnImport');
    var _btnimport = document.getElementById('_btnimportdata');
    var extension = _import.value.substring(_import.value.lastIndexOf(".")).toLowerCase();
    if(extension != '.xls' && extension != '.xlsx')
    {
        alert('Please select a xls/xlsx file');
        _import.value = '';
        _hdnFileExtension.value = '';
        _btnimport.disabled = true;
        return;
    }
    _btnimport.disabled = false;
    _hdnFileExtension.value = extension;
}

function ResetDetails()
{
    var _import = document.getElementById('_hdnImport');
    var _imgprogress = document.getElementById('_imgprogress');
    var _btnimport = document.getElementById('_btnimportdata');
    _import.value = '';
    _hdnFileExtension.value = '';
    _imgprogress.style.visibility = 'hidden';
    _btnimport.disabled = true;
    
    if(document.getElementById('_divData'))
    {
        document.getElementById('_divData').innerHTML = '';
    }
    
    ResizeIFrame();
}

function onReadSheetNames()
{
    var _import = document.getElementById('_hdnImport');
    var _btnImport = document.getElementById('_btnimportdata');
    
    if(_import.value == '')
    {
        alert('Please select file');
        return;
    }
    
    document.getElementById('_divMsg').innerHTML = '';
    document.getElementById('_divstudents').innerHTML = '';
    document.getElementById('_divData').innerHTML = '';
    _showProgressImage(_imgprogress);
    _btnImport.disabled = true;
    $("#__btnNext").attr("disabled","disabled");
    
    var formData = new FormData();
    formData.append('ImportFile',_import.files[0]);
    
    $.ajax({
        url: 'AjaxUploadHandler.ashx?AppNo',
        type : 'POST',
        async : true,
        data: formData,
        contentType: false, 
        processData: false,
        dataType:'text',
        success:function(response)
        {
            if(response.length > 2000)
            {
                alert(response);
                window.location.href = 'fileinuse.aspx';
                return;
            }
            document.getElementById('_divData').innerHTML = response;
            ResizeIFrame();
            HideProgressImage(_imgprogress);
            _btnImport.disabled = false;
            $("#__btnNext").removeAttr("disabled");
        },
        error: function(jqXHR, textStatus, errorThrown) 
        {
            alert(textStatus);
            HideProgressImage(_imgprogress);
            _btnImport.disabled = false;
            $("#__btnNext").removeAttr("disabled");
            return;
        }
    });
}

function ImportFromFile()
{
    var _ddlSheet = document.getElementById('_ddlsheet');
    if(_ddlSheet.selectedIndex == 0)
    {
        alert('Please select sheet name');
        _ddlSheet.focus();
        return;
    }
    
    var extension = _hdnFileExtension.value;
    var sheetname = _ddlSheet.value;
    
    document.getElementById('_divMsg').innerHTML = '';
    _showProgressImage(_imgprogress);
    $("#_btnSave").attr("disabled","disabled");
    $("#__btnNext").attr("disabled","disabled");
    Feepayments_setschno.ImportApplicationNo(extension,sheetname,document.getElementById('_rdbno').checked,ImportApplicationNo_CallBack);
}

function ImportApplicationNo_CallBack(response)
{
    var _divdata = document.getElementById('_divData');
    
    HideProgressImage(_imgprogress);
    $("#_btnSave").removeAttr("disabled");
    $("#__btnNext").removeAttr("disabled");
    
    if(response.value != '')
    {
        _divdata.innerHTML = '';
        alert(response.value);
    }
    else
    {
        _divdata.innerHTML = '';
        alert('Application.nos successfully imported');
    }
    return;
}

    </script>

    <div class="formHeading">
        Set Scholarship.No
    </div>
    <div style="margin-left: 5px;">
        <div style="margin-top: 5px">
            <div id="_div1" style="float: left">
                <uc1:WUCCourseBranch ID="WUCCourseBranch1" runat="server" />
            </div>
        </div>
        <div id="_div2" style="float: left; text-align: left; margin-top: 4px;">
            <input type="radio" id="_rdbno" name="appnoformat" checked="checked" /><span class="labelStyle">Only the No. (AN_2013IT001 as AN_IT001)</span><br />
            <input type="radio" id="_rdbwithbatch" name="appnoformat" />
            <span class="labelStyle">Including the Batch (AN_2013IT001 as 2013IT001)</span><br />
        </div>
        <div id="_divMsg" style="float: left; padding-top: 4px;">
        </div>
        <div style="clear: both">
        </div>
        <div style="float: left; margin-left: 8px; padding-top: 4px;">
            <input type="file" id="_hdnImport" style="width: 300px" onchange="ImportData()" />
            <img id="_imgprogress" src="../Images/progress.gif" alt="Progress" style="visibility: hidden" />
        </div>
        <div style="float: left; padding-top: 4px;">
            <input type="button" id="_btnimportdata" value="Import Data" onclick="onReadSheetNames()"
                disabled="disabled" class="buttonStyle" />
        </div>
        <div style="float: left; padding-top: 4px; margin-left: 8px;">
            <input type="button" id="_btnreset" value="Reset" onclick="ResetDetails()" class="buttonStyle"
                title="Click to refresh" />
        </div>
        <div style="clear: both">
        </div>
        <div id="_divData">
        </div>
        <input type="hidden" id="__hdnFileExtension" />
        <div>
        </div>
        <div style="clear: both">
            <div id="_divstudents">
            </div>
        </div>
        <div style="padding-top: 4px; margin-left: 120px;">
            <input type="button" id="__btnNext" value="Next" style="width: 100px; height: 25px"
                onclick="javascript:_showStudents()" />
        </div>
    </div>
</asp:Content>
