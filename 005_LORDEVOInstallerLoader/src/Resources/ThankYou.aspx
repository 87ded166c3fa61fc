<%@ Page Language="VB" AutoEventWireup="false" CodeFile="ThankYou.aspx.vb" Inherits="ThankYou" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Folder HelpDesk - thank you</title>
    <link href="stylesheet.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div class="page">
        <div class="header"><img src="LORDEVOLogo.png" alt="Folder HelpDesk" /></div>
        <h1>Thank you</h1>
        <p>Your ticket has been sent to the help desk.</p>
        <p><a href="Default.aspx">Send another ticket</a></p>
    </div>
</body>
</html>
