' The page shown after a ticket was sent.
Partial Class ThankYou
    Inherits System.Web.UI.Page
End Class
