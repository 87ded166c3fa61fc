' Deletes the collected tickets. It first reads the index and deletes 1.xml up to N.xml, where N
' is the index's entry count, and then deletes the index itself. After that it deletes each upload
' named in the query string. The reply is SUCCESS, or FAILED on any exception.
Imports System.IO
Imports System.Xml

' Called by the sync program once it has collected the tickets: removes masterTicket.xml, the
' ticket files it lists, and the attachments named in ?id=<file>*<file>... from uploads\.
Partial Class removeMasterXML
    Inherits System.Web.UI.Page

    Protected Sub Page_Load(ByVal sender As Object, ByVal e As System.EventArgs) Handles Me.Load
        Try
            Dim strFolder As String = Server.MapPath(".")
            Dim strMasterFile As String = Path.Combine(strFolder, "masterTicket.xml")

            If File.Exists(strMasterFile) Then
                Dim xmlMaster As New XmlDocument()
                xmlMaster.Load(strMasterFile)
                ' Relies on the numbering in Default.aspx, which runs 1, 2, 3…. With 3 entries it
                ' deletes 1.xml, 2.xml and 3.xml, and the ID values in the entries are not read.
                For intTicket As Integer = 1 To xmlMaster.DocumentElement.ChildNodes.Count
                    Dim strTicketFile As String = Path.Combine(strFolder, intTicket.ToString() & ".xml")
                    If File.Exists(strTicketFile) Then
                        File.Delete(strTicketFile)
                    End If
                Next
                File.Delete(strMasterFile)
            End If

            Dim strList As String = Request.QueryString("id")
            If Not String.IsNullOrEmpty(strList) Then
                For Each strName As String In strList.Split("*"c)
                    If strName.Trim() <> "" Then
                        ' Only the final name segment is used, so "x\4_log.txt" resolves to
                        ' uploads\4_log.txt.
                        Dim strUpload As String = Path.Combine(Path.Combine(strFolder, "uploads"), Path.GetFileName(strName.Trim()))
                        If File.Exists(strUpload) Then
                            File.Delete(strUpload)
                        End If
                    End If
                Next
            End If

            Response.Write("SUCCESS")
        Catch ex As Exception
            ' Files deleted before the exception stay deleted.
            Response.Write("FAILED")
        End Try
    End Sub
End Class
