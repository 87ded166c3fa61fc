<%@ Page Language="VB" AutoEventWireup="false" CodeFile="setMonitoringFlag.aspx.vb" Inherits="setMonitoringFlag" %>
