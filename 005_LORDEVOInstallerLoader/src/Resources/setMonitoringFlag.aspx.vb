Imports System.Xml

' Called by the sync program: ?Flag=1 while it collects the tickets, ?Flag=0 when it is done.
' The flag is kept in checkMonitorToken.xml, which the sync program reads first.
Partial Class setMonitoringFlag
    Inherits System.Web.UI.Page

    Protected Sub Page_Load(ByVal sender As Object, ByVal e As System.EventArgs) Handles Me.Load
        Try
            Dim intFlag As Integer = 0
            Integer.TryParse(Request.QueryString("Flag"), intFlag)

            Dim xmlToken As New XmlDocument()
            Dim nodeRoot As XmlElement = xmlToken.CreateElement("Monitor")
            xmlToken.AppendChild(nodeRoot)
            Dim nodeToken As XmlElement = xmlToken.CreateElement("Token")
            nodeRoot.AppendChild(nodeToken)
            Dim nodeFlag As XmlElement = xmlToken.CreateElement("Flag")
            nodeFlag.InnerText = intFlag.ToString()
            nodeToken.AppendChild(nodeFlag)
            xmlToken.Save(Server.MapPath("checkMonitorToken.xml"))

            Response.Write("SUCCESS")
        Catch ex As Exception
            Response.Write("FAILED")
        End Try
    End Sub
End Class
