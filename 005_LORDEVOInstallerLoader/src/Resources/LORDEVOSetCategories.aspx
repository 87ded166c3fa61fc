<%@ Page Language="VB" AutoEventWireup="false" CodeFile="LORDEVOSetCategories.aspx.vb" Inherits="LORDEVOSetCategories" %>
