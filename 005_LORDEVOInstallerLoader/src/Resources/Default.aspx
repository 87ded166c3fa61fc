<%@ Page Language="VB" AutoEventWireup="false" CodeFile="Default.aspx.vb" Inherits="_Default" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Folder HelpDesk - new ticket</title>
    <link href="stylesheet.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <!-- The online ticket form: each ticket sent is written as <n>.xml beside this page and
         listed in masterTicket.xml; the help desk's sync program collects them. -->
    <form id="frmTicket" runat="server">
    <div class="page">
        <div class="header"><img src="LORDEVOLogo.png" alt="Folder HelpDesk" /></div>
        <h1>New ticket</h1>
        <table class="fields">
            <tr>
                <td class="caption">Name:</td>
                <td><asp:TextBox ID="txtCallerName" runat="server" CssClass="text" MaxLength="255" />
                    <asp:RequiredFieldValidator ID="valCallerName" runat="server" ControlToValidate="txtCallerName" ErrorMessage="*" /></td>
            </tr>
            <tr>
                <td class="caption">E-mail:</td>
                <td><asp:TextBox ID="txtCallerEmail" runat="server" CssClass="text" MaxLength="255" />
                    <asp:RequiredFieldValidator ID="valCallerEmail" runat="server" ControlToValidate="txtCallerEmail" ErrorMessage="*" /></td>
            </tr>
            <tr>
                <td class="caption">Phone:</td>
                <td><asp:TextBox ID="txtCallerPhone" runat="server" CssClass="text" MaxLength="255" /></td>
            </tr>
            <tr>
                <td class="caption">Incident type:</td>
                <td><asp:DropDownList ID="ddlProblemType" runat="server" CssClass="text" /></td>
            </tr>
            <tr>
                <td class="caption">Subject:</td>
                <td><asp:TextBox ID="txtSubject" runat="server" CssClass="text" MaxLength="255" />
                    <asp:RequiredFieldValidator ID="valSubject" runat="server" ControlToValidate="txtSubject" ErrorMessage="*" /></td>
            </tr>
            <tr>
                <td class="caption">Description:</td>
                <td><asp:TextBox ID="txtBody" runat="server" CssClass="body" TextMode="MultiLine" Rows="10" /></td>
            </tr>
            <tr>
                <td class="caption">Attachment:</td>
                <td><asp:FileUpload ID="fuAttachment" runat="server" /></td>
            </tr>
            <tr>
                <td></td>
                <td><asp:Button ID="btnSubmit" runat="server" Text="Send" CssClass="button" /></td>
            </tr>
        </table>
    </div>
    </form>
</body>
</html>
