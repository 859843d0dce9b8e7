<%@ Control Language="C#" AutoEventWireup="true" Inherits="CourseBranchSemester" %>
<table>
    <tr>
        <td><span class='style24'>COURSE</span></td>
        <td><%= FillCourseBranchSemesterControl(0) %>
</table>
