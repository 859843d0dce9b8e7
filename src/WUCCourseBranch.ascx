<%@ Control Language="C#" AutoEventWireup="true" Inherits="WUCCourseBranch" %>
<span class='style24'>COURSE</span>
<select id="__ddlCourse"><option value="0">-Select-</option><%= Options(dal.GetCourse()) %></select>
<span class='style24'>BRANCH</span>
<select id="__ddlBranch" onchange="document.getElementById('__hdnBranchId').value=this.value"><option value="0">-All-</option><%= Options(dal.GetBranches()) %></select>
<input type="hidden" id="__hdnBranchId" value="0" />
<span class='style24'>SEMESTER</span>
<select id="__ddlSem" onchange="<%= OnSemesterChange %>"><%= Options(dal.GetSemester(0, true)) %></select>
