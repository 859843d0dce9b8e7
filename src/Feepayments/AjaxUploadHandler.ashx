<%@ WebHandler Language="C#" Class="AjaxUploadHandler" %>
