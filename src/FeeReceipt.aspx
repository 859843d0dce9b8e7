<%@ Page Language="C#" AutoEventWireup="true" CodeFile="FeeReceipt.aspx.cs" Inherits="FeeReceipt" %>

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Receipt</title>
</head>
<body>
    <form id="form1" runat="server">
    <div id="divReceipt" runat="server">
    </div>
    </form>
</body>
</html>
