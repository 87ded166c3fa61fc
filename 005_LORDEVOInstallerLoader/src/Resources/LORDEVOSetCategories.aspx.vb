Imports System.IO

' Called by the settings program: ?id=<type>*<type>... holds the incident types the ticket form
' offers. They are kept in ProblemTypes.txt; no id clears them.
Partial Class LORDEVOSetCategories
    Inherits System.Web.UI.Page

    Protected Sub Page_Load(ByVal sender As Object, ByVal e As System.EventArgs) Handles Me.Load
        Try
            Dim strTypes As String = Request.QueryString("id")
            File.WriteAllText(Server.MapPath("ProblemTypes.txt"), If(strTypes, ""))
            Response.Write("SUCCESS")
        Catch ex As Exception
            Response.Write("FAILED")
        End Try
    End Sub
End Class
