' Collects a help-desk ticket from the form, numbers it and stores it as its own XML file plus an
' entry in the shared index file. Page_Load fills the problem-type list on the first request.
' btnSubmit_Click works under one lock from reading the index to saving it. Inside that lock it
' derives the next number, saves any attachment, builds the ticket file through AddNode and
' appends the index entry. It then redirects.
Imports System.IO
Imports System.Xml

' The online ticket form: writes each ticket sent as <n>.xml and lists it in masterTicket.xml,
' the files the help desk's sync program reads (and removes through removeMasterXML.aspx).
Partial Class _Default
    Inherits System.Web.UI.Page

    Private Shared objLock As New Object()

    ' The incident types come from ProblemTypes.txt, written by LORDEVOSetCategories.aspx.
    Protected Sub Page_Load(ByVal sender As Object, ByVal e As System.EventArgs) Handles Me.Load
        ' On a postback the list is left as it is, so a rebuild cannot discard the user's
        ' selection.
        If Not IsPostBack Then
            ddlProblemType.Items.Clear()
            ' The blank first item means no type is preselected, e.g. a file holding
            ' "Printer*Network**" yields "", "Printer" and "Network".
            ddlProblemType.Items.Add("")
            Dim strTypesFile As String = Server.MapPath("ProblemTypes.txt")
            If File.Exists(strTypesFile) Then
                For Each strType As String In File.ReadAllText(strTypesFile).Split("*"c)
                    If strType.Trim() <> "" Then
                        ddlProblemType.Items.Add(strType.Trim())
                    End If
                Next
            End If
        End If
    End Sub

    Protected Sub btnSubmit_Click(ByVal sender As Object, ByVal e As System.EventArgs) Handles btnSubmit.Click
        If Not Page.IsValid Then
            Return
        End If

        ' objLock is Shared, so concurrent submissions in this application wait here one at a
        ' time.
        SyncLock objLock
            Dim strFolder As String = Server.MapPath(".")
            Dim strMasterFile As String = Path.Combine(strFolder, "masterTicket.xml")

            ' masterTicket.xml: one <Ticket><ID>n</ID></Ticket> per ticket, numbered from 1.
            Dim xmlMaster As New XmlDocument()
            If File.Exists(strMasterFile) Then
                xmlMaster.Load(strMasterFile)
            Else
                xmlMaster.AppendChild(xmlMaster.CreateElement("Tickets"))
            End If
            ' A missing or empty index gives 1, and an index with 3 entries gives 4. After
            ' removeMasterXML deletes the index, numbering starts again at 1.
            Dim intTicket As Integer = xmlMaster.DocumentElement.ChildNodes.Count + 1

            ' An attachment is kept in uploads\ under a name that starts with the ticket number.
            Dim strAttachment As String = ""
            If fuAttachment.HasFile Then
                Dim strUploads As String = Path.Combine(strFolder, "uploads")
                Directory.CreateDirectory(strUploads)
                ' Path.GetFileName keeps only the last part of the client's name, e.g. ticket 4
                ' with "C:\docs\log.txt" is stored as 4_log.txt.
                strAttachment = intTicket.ToString() & "_" & Path.GetFileName(fuAttachment.FileName)
                fuAttachment.SaveAs(Path.Combine(strUploads, strAttachment))
            End If

            Dim xmlTicket As New XmlDocument()
            Dim nodeRoot As XmlElement = xmlTicket.CreateElement("Tickets")
            xmlTicket.AppendChild(nodeRoot)
            Dim nodeTicket As XmlElement = xmlTicket.CreateElement("Ticket")
            nodeRoot.AppendChild(nodeTicket)
            AddNode(nodeTicket, "CallerName", txtCallerName.Text)
            AddNode(nodeTicket, "CallerEmail", txtCallerEmail.Text)
            AddNode(nodeTicket, "CallerPhone", txtCallerPhone.Text)
            AddNode(nodeTicket, "Subject", txtSubject.Text)
            AddNode(nodeTicket, "Body", txtBody.Text)
            ' Server local time in a sortable format.
            AddNode(nodeTicket, "DATE", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
            AddNode(nodeTicket, "Attachment", strAttachment)
            AddNode(nodeTicket, "ProblemType", ddlProblemType.SelectedValue)
            ' The ticket file is saved before its index entry is added, so an ID in the index
            ' refers to a file already written.
            xmlTicket.Save(Path.Combine(strFolder, intTicket.ToString() & ".xml"))

            Dim nodeEntry As XmlElement = xmlMaster.CreateElement("Ticket")
            Dim nodeID As XmlElement = xmlMaster.CreateElement("ID")
            nodeID.InnerText = intTicket.ToString()
            nodeEntry.AppendChild(nodeID)
            xmlMaster.DocumentElement.AppendChild(nodeEntry)
            xmlMaster.Save(strMasterFile)
        End SyncLock

        ' Runs after the lock is released.
        Response.Redirect("ThankYou.aspx")
    End Sub

    Private Sub AddNode(ByVal nodeParent As XmlElement, ByVal strName As String, ByVal strValue As String)
        Dim nodeNew As XmlElement = nodeParent.OwnerDocument.CreateElement(strName)
        ' A null value becomes an empty element, so every ticket carries all eight fields.
        nodeNew.InnerText = If(strValue, "")
        nodeParent.AppendChild(nodeNew)
    End Sub
End Class
