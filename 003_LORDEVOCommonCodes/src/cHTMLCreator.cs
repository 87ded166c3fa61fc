/*
 * Builds the default HTML bodies for a ticket printout and for the notification e-mails as
 * strings, and each method stands alone with no shared state. Every method first calls
 * cCommonFunctions.LogAndCheck and returns an empty string when that check fails. It then joins
 * fixed markup, inline CSS and label text read from cCommonVariables.objLang at call time.
 * Bracketed tokens such as [TICKETID], [SUBJECT] and [DESCRIPTION] go into the output as literal
 * text and are not filled in here. An exception is handed to cErrorHandling and also gives an
 * empty string, so callers cannot tell a refused check from a failure by the result alone.
 */
using System;
using bs365;
using System.Diagnostics;

namespace LORDEVOCommonCodes
{
    /// <summary>
    /// The class is static and holds no fields, so each result depends only on the markup in the
    /// method and on the objLang labels at that moment. Two calls give equal strings while the
    /// labels are unchanged and the check passes.
    /// </summary>
    public static class cHTMLCreator
    {

        /// <summary>
        /// Returns the print layout: a bordered box with the ticket heading, the subject, an
        /// assignee and problem-type table, the description, and a caller table with name, e-mail,
        /// phone and category. DefaultNewTicketNotificationHTMLTemplate and
        /// DefaultEmailCallerHTMLTemplate show the same visible layout, but each method holds its
        /// own copy of the markup, so an edit here does not reach them.
        /// </summary>
        public static string DefaultPrintHTMLTemplate()
        {
            // This call sits before the try, so an exception thrown by LogAndCheck itself is not
            // caught by this method's handler.
            if (!cCommonFunctions.LogAndCheck("DefaultPrintHTMLTemplate", "LORDEVOCommoncodes.cHTMLCretor")) return "";
            try
            {
                // The string is built by repeated concatenation from an empty start. Each piece
                // ends in Environment.NewLine, so the line breaks in the output follow the host
                // platform.
                string HTMLBody = "";
                // The STYLE block defines the classes the body uses: body_class sets the font and
                // margin, head the grey 14px heading bar, pera the 12px paragraphs, border the
                // outlined box and td_class the 12px table cells. Link colour is set for the plain
                // and hover states.
                HTMLBody = HTMLBody + @"<HTML><HEAD>" + System.Environment.NewLine + @"<STYLE type=text/css>" + System.Environment.NewLine + @".body_class{ font-family:Verdana, Arial, Helvetica, sans-serif; font-size:12px; margin:5px;}" + System.Environment.NewLine + @".pera{font-size: 12px;}" + System.Environment.NewLine + @".head{color: #000;font-weight: bold;font-size:14px;background:#EAEAEA; padding: 3px; margin: 5px 0 5px;}" + System.Environment.NewLine + @".admin{color:#ff0000; font-weight:bold;}" + System.Environment.NewLine + @".border{ border:2px solid #EAEAEA; padding:10px;}" + System.Environment.NewLine + @".td_class td{font-size:12px;}a{color:#033B64; text-decoration:none;}" + System.Environment.NewLine + @"a:hover{color:#033B64; text-decoration:underline;}</STYLE>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<BODY class='body_class'>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<div class='border'>" + System.Environment.NewLine;
                // The inline colour overrides the black text colour of the head class, so only
                // this ticket heading shows in blue.
                HTMLBody = HTMLBody + @"<H1 class='head' style='color:#033B64;'> Folder HelpDesk Ticket [TICKETID]</H1>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<H1 class='head'>[SUBJECT]</H1>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<TABLE width='75%' class='td_class'>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<TBODY>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<TR>" + System.Environment.NewLine;
                // Both label rows and the close of the first table are written on this one line. A
                // null label field joins as empty text, giving ':</b> [RESPONSIBLE]'. A null
                // objLang instead throws, and the catch returns an empty string.
                HTMLBody = HTMLBody + @"<TD><b>" + cCommonVariables.objLang.LNGASSIGNTO + @":</b> [RESPONSIBLE]</TD>" + System.Environment.NewLine + @"<TR>" + System.Environment.NewLine + @"<TD><b>" + cCommonVariables.objLang.LNGPROBLEMTYPE + @":</b> [INCIDENTTYPE]</TD>" + System.Environment.NewLine + @"</TR>" + System.Environment.NewLine + @"</TBODY>" + System.Environment.NewLine + @"</TABLE>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<H1 class='head'>" + cCommonVariables.objLang.LNGDESCRIPTION + @"</H1>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<p class='pera'>[DESCRIPTION] </p>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<TABLE width='75%' class='td_class'>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<TBODY>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<TR>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<TD ><b>" + cCommonVariables.objLang.LNGCALLER + @":</b> [CALLERNAME]</TD>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<TR>" + System.Environment.NewLine;
                // [CALLEREMAIL] appears twice, as the mailto target and as the visible link text.
                // Whatever fills the tokens has to replace every occurrence, not just the first.
                HTMLBody = HTMLBody + @"<TD><b>" + cCommonVariables.objLang.LNGEMAIL + @":</b> <A href='mailto:[CALLEREMAIL]'>[CALLEREMAIL]</A></TD>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<TR>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<TD><b>" + cCommonVariables.objLang.LNGPHONE + @":</b> [CALLERPHONE]</TD>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<TR>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"<TD><b>" + cCommonVariables.objLang.LNGCALLERCATEGORY + @":</b> [CALLERCATEGORY]</TD></TR></TBODY></TABLE>" + System.Environment.NewLine;
                HTMLBody = HTMLBody + @"</div>" + System.Environment.NewLine + @"</BODY></HTML>" + System.Environment.NewLine;

                // This is reached only when every concatenation succeeds, and the returned string
                // still holds each bracketed token unchanged.
                return HTMLBody;
            }
            catch (Exception ex)
            {
                // StackTrace(1, true) skips one frame and asks for file and line information
                // before the exception goes to cErrorHandling. The handler object is not kept, and
                // the method returns an empty string, just as a failed check does.
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }
        /// <summary>
        /// Returns a small note layout with the fixed English headings Incident and Solution around
        /// a single [BODY] token, the only template here that uses that token. It reads no objLang
        /// labels, so its text does not follow the language setting.
        /// </summary>
        public static string DefaultNewHTML()
        {
            if (!cCommonFunctions.LogAndCheck("DefaultNewHTML", "LORDEVOCommoncodes.cHTMLCretor")) return "";
            try
            {
                string strVariableHTML;

                strVariableHTML = "" + Environment.NewLine;
                strVariableHTML = @"<HTML>";
                // There are two separate STYLE blocks. The first sets paragraph margin and padding
                // to zero, so the &nbsp; paragraphs below are what create vertical space. The
                // second sets the body, paragraph, style3 heading bar, border and link styles.
                strVariableHTML += @"<STYLE type=text/css>P{margin: 0px; padding: 0px;}</STYLE>";
                strVariableHTML += @"<STYLE type=text/css>body{ font-family:Verdana, Arial, Helvetica, sans-serif; font-size:12px; margin:5px;}p {font-size: 12px;}.style3 {color: #000;font-weight: bold;font-size:14px;background:#EAEAEA; padding: 0px; margin: 5px 0 5px;}.admin{color:#ff0000; font-weight:bold;}.border{ border:2px solid #EAEAEA; padding:10px;}td{font-size:12px;}a{color:#033B64; text-decoration:none;}a:hover{color:#033B64; text-decoration:underline;}</STYLE>";
                strVariableHTML += @"<BODY>";
                strVariableHTML += @"<P class=style3 MARGIN: 3.75pt 0in??><STRONG><SPAN>Incident</SPAN></STRONG></P>";
                strVariableHTML += @"<P>&nbsp;</P>";
                // [BODY] sits in its own paragraph between blank lines. The three blank paragraphs
                // after the Solution heading leave empty lines beneath it.
                strVariableHTML += @"<P>[BODY]</P>";
                strVariableHTML += @"<P>&nbsp;</P>";
                strVariableHTML += @"<P class=style3 MARGIN: 3.75pt 0in??><STRONG><SPAN>Solution</SPAN></STRONG></P>";
                strVariableHTML += @"<P>&nbsp;</P>";
                strVariableHTML += @"<P>&nbsp;</P>";
                strVariableHTML += @"<P>&nbsp;</P>";
                strVariableHTML += @"</BODY>";
                strVariableHTML += @"</HTML>";
                return strVariableHTML;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Returns the closing notice. Fixed English text states that ticket [TICKETID] with
        /// subject [SUBJECT] was resolved by [RESPONSIBLE] and closed, followed by the original
        /// [DESCRIPTION]. Like DefaultNewHTML, it reads no objLang label, so the wording does not
        /// change with the language setting.
        /// </summary>
        public static string DefaultCloseTicketNotificationHTMLTemplate()
        {
            if (!cCommonFunctions.LogAndCheck("DefaultCloseTicketNotificationHTMLTemplate", "LORDEVOCommoncodes.cHTMLCretor")) return "";
            try
            {
                string strVariableHTML = null;
                strVariableHTML = "<html>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<head>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<style type='text/css'>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @".body_class{ font-family:Verdana, Arial, Helvetica, sans-serif; font-size:12px; margin:5px;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @".pera {font-size: 12px;}" + Environment.NewLine;
                // Here .head has margin 0, so the headings sit right against the text around them.
                // The ticket templates use 5px 0 5px instead, which means 5px above, none at the
                // sides and 5px below.
                strVariableHTML = strVariableHTML + @".head {color: #000;font-weight: bold;font-size:14px;background:#EAEAEA; padding: 3px; margin:0px;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @".border{ border:2px solid #EAEAEA; padding:10px;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"</style>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"</head>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<body class='body_class'>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<div class='border'>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<h1 class='head'>Incident Resolved</h1>" + Environment.NewLine;
                // Each token sits inside <b> within the sentence, so each replaced value shows in
                // bold inline.
                strVariableHTML = strVariableHTML + @"<p  class='pera'>Your ticket <b>[TICKETID]</b> with the subject <b>[SUBJECT]</b> has now been resolved by <b>[RESPONSIBLE]</b>, and the ticket has been closed.</p>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<h1 class='head'>Your query was:</h1>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<p class='pera'>[DESCRIPTION]</p>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"</div>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"</body>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"</html>" + Environment.NewLine;
                return strVariableHTML;
            }
            catch (Exception ex)
            {
                // The handling matches the other methods: the exception goes to cErrorHandling and
                // an empty string is returned.
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }

        }

        /// <summary>
        /// Returns the new-ticket notice body. It matches DefaultPrintHTMLTemplate row for row,
        /// with the same tokens and objLang labels, while its STYLE block is split across more
        /// lines.
        /// </summary>
        public static string DefaultNewTicketNotificationHTMLTemplate()
        {
            if (!cCommonFunctions.LogAndCheck("DefaultNewTicketNotificationHTMLTemplate", "LORDEVOCommoncodes.cHTMLCretor")) return "";
            try
            {
                string strVariableHTML = "";

                //hardcode the html Template because of mail server issue, where full URLS can't be mixed with absolute paths.
                strVariableHTML = @"<HTML><HEAD>";
                strVariableHTML = strVariableHTML + @"<STYLE type=text/css>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @".body_class{ font-family:Verdana, Arial, Helvetica, sans-serif; font-size:12px; margin:5px;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @".pera {font-size: 12px;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @".head {color: #000;font-weight: bold;font-size:14px;background:#EAEAEA; padding: 3px; margin: 5px 0 5px;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @".admin{color:#ff0000; font-weight:bold;}.border{ border:2px solid #EAEAEA; padding:10px;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @".td_class td{font-size:12px;}a{color:#033B64; text-decoration:none;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"a:hover{color:#033B64; text-decoration:underline;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"</STYLE>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<BODY class='body_class'>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<div class='border'>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<H1 class='head' style='color:#033B64;'> Folder HelpDesk Ticket [TICKETID]</H1>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<H1 class='head'>[SUBJECT]</H1>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<TABLE width='75%' class='td_class'>" + Environment.NewLine;
                // TBODY and the first TR open on one line here, where DefaultPrintHTMLTemplate
                // writes them separately. Whitespace between tags does not change how the table
                // renders.
                strVariableHTML = strVariableHTML + @"<TBODY><TR>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<TD><b>" + cCommonVariables.objLang.LNGASSIGNTO + @":</b> [RESPONSIBLE]</TD>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<TR>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<TD><b>" + cCommonVariables.objLang.LNGPROBLEMTYPE + @":</b> [INCIDENTTYPE]</TD></TR></TBODY></TABLE>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<H1 class='head'>" + cCommonVariables.objLang.LNGDESCRIPTION + @"</H1>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<p class='pera'>[DESCRIPTION] </p>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<TABLE width='75%' class='td_class'>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<TBODY>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<TR>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<TD><b>" + cCommonVariables.objLang.LNGCALLER + @":</b> [CALLERNAME]</TD>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<TR>" + Environment.NewLine;
                // As in the print layout, [CALLEREMAIL] fills both the mailto href and the link
                // text.
                strVariableHTML = strVariableHTML + @"<TD><b>" + cCommonVariables.objLang.LNGEMAIL + @":</b> <A href='mailto:[CALLEREMAIL]'>[CALLEREMAIL]</A></TD>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<TR>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<TD><b>" + cCommonVariables.objLang.LNGPHONE + @":</b> [CALLERPHONE]</TD>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<TR>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<TD><b>" + cCommonVariables.objLang.LNGCALLERCATEGORY + @":</b> [CALLERCATEGORY]</TD></TR></TBODY></TABLE>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"</div>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"</BODY></HTML>" + Environment.NewLine;

                return strVariableHTML;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Returns the notice that a caller's e-mail reply was received. It is addressed to
        /// [RESPONSIBLE], names [CALLERNAME] and the ticket, and ends with a signature line in the
        /// red bold admin class.
        /// </summary>
        public static string DefaultReplyEmailNotificationHTMLTemplate()
        {
            if (!cCommonFunctions.LogAndCheck("DefaultReplyEmailNotificationHTMLTemplate", "LORDEVOCommoncodes.cHTMLCretor")) return "";
            try
            {
                string strVariableHTML = null;

                strVariableHTML = @"<HTML><HEAD>" + Environment.NewLine;

                strVariableHTML = strVariableHTML + @"<STYLE type=text/css>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @".body_class{ font-family:Verdana, Arial, Helvetica, sans-serif; font-size:12px; margin:5px;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @".pera {font-size: 12px;}" + Environment.NewLine;
                // With three values, margin 0 0 5px means no top margin, no side margin and 5px
                // below. This falls between the 5px 0 5px of the ticket templates and the 0px of
                // the closing notices.
                strVariableHTML = strVariableHTML + @".head {color: #000;font-weight: bold;font-size:14px;background:#EAEAEA; padding: 3px; margin: 0 0 5px;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @".admin{color:#ff0000; font-weight:bold;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @".border{ border:2px solid #EAEAEA; padding:10px;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"</STYLE>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<BODY class='body_class'>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<div class='border'>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<H1 class='head' style='color:#033B64;'> Folder HelpDesk Ticket [TICKETID]</H1>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<H1 class='head'>[SUBJECT]</H1>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<P class='pera'>Dear [RESPONSIBLE], </P>" + Environment.NewLine;
                // [TICKETID] appears both in the heading and in this sentence. This body has no
                // description or caller table; its only tokens are [TICKETID], [SUBJECT],
                // [RESPONSIBLE] and [CALLERNAME].
                strVariableHTML = strVariableHTML + @"<P class='pera'>    A new e-mail reply from caller <b>[CALLERNAME]</b>, has been received and added to ticket ID <b>[TICKETID]</b>.</P>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<p class='pera'> </p>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<P class='pera'> </P>" + Environment.NewLine;
                // The paragraphs on either side hold a single space each and only add vertical
                // space around this signature line.
                strVariableHTML = strVariableHTML + @"<P class='admin'>HelpDesk Admin</P>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<P class='pera'> </P>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"</div>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"</BODY></HTML>" + Environment.NewLine;
                return strVariableHTML;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Returns the new-ticket message built from the LNGCALLEREMAILBODY texts. A heading comes
        /// from LNGINCIENTTICKETCREATED, then a sentence from LNGCALLEREMAILBODY1, the bold
        /// [DESCRIPTION] and a sentence from LNGCALLEREMAILBODY2. It uses lower-case tags and a
        /// head margin of 0, like the closing notice.
        /// </summary>
        public static string DefaultNewTicketNotificationCallerHTMLTemplate()
        {
            if (!cCommonFunctions.LogAndCheck("DefaultNewTicketNotificationCallerHTMLTemplate", "LORDEVOCommoncodes.cHTMLCretor")) return "";
            try
            {
                string strVariableHTML = ""; //variable to store the actual message

                // hardcode the html Template because of mail server issue, where full URLS can't be mixed with absolute paths.
                strVariableHTML = "<html><head>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + "<style type='text/css'>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @".body_class{ font-family:Verdana, Arial, Helvetica, sans-serif; font-size:12px; margin:5px;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @".pera {font-size: 12px;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @".head {color: #000;font-weight: bold;font-size:14px;background:#EAEAEA; padding: 3px; margin:0px;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @".border{ border:2px solid #EAEAEA; padding:10px;}" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"</style></head>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<body class='body_class'>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<div class='border'>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<h1 class='head'>" + cCommonVariables.objLang.LNGINCIENTTICKETCREATED + @"</h1>" + Environment.NewLine;
                // Replace keeps the [SUBJECT] token but wraps it in bold, so 'Subject [SUBJECT]
                // logged' becomes 'Subject <b>[SUBJECT]</b> logged'. Every occurrence is wrapped,
                // and a text without the token passes through unchanged. Unlike plain
                // concatenation, calling Replace on a null label throws, and the catch then
                // returns an empty string.
                strVariableHTML = strVariableHTML + @"<p  class='pera'>" + cCommonVariables.objLang.LNGCALLEREMAILBODY1.Replace("[SUBJECT]", "<b>[SUBJECT]</b>") + @"</p>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"<p class='pera'><b>[DESCRIPTION]</b></p>" + Environment.NewLine;
                // The second text gets the same bold wrapping for [TICKETID]. This paragraph has
                // no pera class and takes its 12px size from body_class instead.
                strVariableHTML = strVariableHTML + @"<p> " + cCommonVariables.objLang.LNGCALLEREMAILBODY2.Replace("[TICKETID]", "<b>[TICKETID]</b>") + @"</p>" + Environment.NewLine;
                strVariableHTML = strVariableHTML + @"</div></body></html>" + Environment.NewLine;

                return strVariableHTML;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }

        }

        /// <summary>
        /// Returns a plain variant with an empty STYLE block and h3 headings. It carries the same
        /// ticket, assignee, problem-type, description and caller fields as the print layout, set
        /// out as two-column tables with a horizontal rule instead of styled boxes.
        /// </summary>
        public static string DefaultHTML()
        {
            if (!cCommonFunctions.LogAndCheck("DefaultHTML", "LORDEVOCommoncodes.cHTMLCretor")) return "";
            try
            {
                // These three pieces form every table row. strTRTD1 opens a row and a 28% label
                // cell, strColon adds the colon and opens the 72% value cell, and strTD3 closes
                // that cell. For a label L the row reads <tr><td width='28%'>, a newline, then
                // L:</td><td width='72%'>[RESPONSIBLE]</td> and a newline.
                const string strColon = @":</td><td width='72%'>";
                string strTRTD1 = @"<tr><td width='28%'>" + Environment.NewLine;
                string strTD3 = @"</td>" + Environment.NewLine;

                string HTMLBody;
                HTMLBody = @"<html>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<head>" + Environment.NewLine + Environment.NewLine;
                HTMLBody = HTMLBody + @"<style></style>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"</head>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<body topmargin='0' leftmargin='0'>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<h3>Folder HelpDesk Ticket [TICKETID]</h3>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<h3>[SUBJECT]</h3>" + Environment.NewLine + Environment.NewLine;
                HTMLBody = HTMLBody + @"<table  width='75%'>" + Environment.NewLine;
                // A null label joins as empty text, which leaves only the colon before the value
                // cell.
                HTMLBody = HTMLBody + strTRTD1 + cCommonVariables.objLang.LNGASSIGNTO + strColon + @"[RESPONSIBLE]" + strTD3;
                HTMLBody = HTMLBody + strTRTD1 + cCommonVariables.objLang.LNGPROBLEMTYPE + strColon + @"[INCIDENTTYPE]" + strTD3;
                HTMLBody = HTMLBody + @"</table>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<h3>" + cCommonVariables.objLang.LNGDESCRIPTION + @"</h3>" + Environment.NewLine;
                // [DESCRIPTION] is placed bare, not inside a paragraph. The horizontal rule after
                // it separates it from the caller table.
                HTMLBody = HTMLBody + @"[DESCRIPTION]" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<hr>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<table  width='75%'>" + Environment.NewLine;
                HTMLBody = HTMLBody + strTRTD1 + cCommonVariables.objLang.LNGCALLER + strColon + @"[CALLERNAME]" + strTD3;
                HTMLBody = HTMLBody + strTRTD1 + cCommonVariables.objLang.LNGEMAIL + strColon + @"<a href='mailto:[CALLEREMAIL]'>[CALLEREMAIL]" + strTD3;
                HTMLBody = HTMLBody + strTRTD1 + cCommonVariables.objLang.LNGPHONE + strColon + @"[CALLERPHONE]" + strTD3;
                HTMLBody = HTMLBody + strTRTD1 + cCommonVariables.objLang.LNGCALLERCATEGORY + strColon + @"[CALLERCATEGORY]" + strTD3;
                HTMLBody = HTMLBody + @"</table>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"</body>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"</html>" + Environment.NewLine;
                return HTMLBody;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Returns the same visible layout as DefaultPrintHTMLTemplate, except that the description
        /// heading label is also wrapped in &lt;b&gt;. The output begins at the HEAD element and
        /// ends with the closing BODY tag.
        /// </summary>
        public static string DefaultEmailCallerHTMLTemplate()
        {
            if (!cCommonFunctions.LogAndCheck("DefaultEmailCallerHTMLTemplate", "LORDEVOCommoncodes.cHTMLCretor")) return "";
            try
            {
                string HTMLBody = "";
                HTMLBody = @"<HEAD><STYLE type=text/css>" + Environment.NewLine;
                HTMLBody = HTMLBody + @".body_class{ font-family:Verdana, Arial, Helvetica, sans-serif; font-size:12px; margin:5px;}" + Environment.NewLine;
                HTMLBody = HTMLBody + @".pera{font-size: 12px;}" + Environment.NewLine;
                HTMLBody = HTMLBody + @".head{color: #000;font-weight: bold;font-size:14px;background:#EAEAEA; padding: 3px; margin: 5px 0 5px;}" + Environment.NewLine;
                HTMLBody = HTMLBody + @".admin{color:#ff0000; font-weight:bold;}" + Environment.NewLine;
                HTMLBody = HTMLBody + @".border{border:2px solid #EAEAEA; padding:10px;}" + Environment.NewLine;
                HTMLBody = HTMLBody + @".td_class td{font-size:12px;}a{color:#033B64; text-decoration:none;}a:hover{color:#033B64; text-decoration:underline;}" + Environment.NewLine;
                HTMLBody = HTMLBody + @"</STYLE></HEAD>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<BODY class='body_class'>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<div class='border'>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<H1 class='head' style='color:#033B64;'> Folder HelpDesk Ticket [TICKETID]</H1>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<H1 class='head'>[SUBJECT]</H1>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<TABLE width='75%' class='td_class'>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<TBODY>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<TR>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<TD ><b>" + cCommonVariables.objLang.LNGASSIGNTO + @":</b> [RESPONSIBLE]</TD>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<TR>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<TD ><b>" + cCommonVariables.objLang.LNGPROBLEMTYPE + @":</b> [INCIDENTTYPE]</TD></TR></TBODY></TABLE>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<H1 class='head'><b>" + cCommonVariables.objLang.LNGDESCRIPTION + @"</b></H1>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<P class='pera'>[DESCRIPTION]</P>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<TABLE width='75%' class='td_class'>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<TBODY>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<TR>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<TD><b>" + cCommonVariables.objLang.LNGCALLER + @":</b> [CALLERNAME]</TD>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<TR>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<TD><b>" + cCommonVariables.objLang.LNGEMAIL + @":</b> <A href='mailto:[CALLEREMAIL]'>[CALLEREMAIL]</A></TD>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<TR>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<TD><b>" + cCommonVariables.objLang.LNGPHONE + @":</b> [CALLERPHONE]</TD>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<TR>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"<TD><b>" + cCommonVariables.objLang.LNGCALLERCATEGORY + @":</b> [CALLERCATEGORY]</TD></TR></TBODY></TABLE>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"</div>" + Environment.NewLine;
                HTMLBody = HTMLBody + @"</BODY>" + Environment.NewLine;

                return HTMLBody;
            }
            catch (Exception ex)
            {
                // As elsewhere, the exception goes to cErrorHandling and an empty string is
                // returned.
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }
    }
}
