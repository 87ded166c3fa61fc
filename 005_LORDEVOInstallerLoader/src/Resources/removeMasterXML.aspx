<%@ Page Language="VB" AutoEventWireup="false" CodeFile="removeMasterXML.aspx.vb" Inherits="removeMasterXML" %>
