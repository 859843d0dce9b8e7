<%@ Page Language="C#" AutoEventWireup="true" Inherits="FeeReceipt" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
<link href="../Styles/CssCAP.css" rel="Stylesheet" type="text/css" />
    <title>Receipt</title>
</head>
<body>
    <form id="form1" runat="server">
    <div id="divReceipt" runat="server">
    </div>
    </form>
</body>
</html>
