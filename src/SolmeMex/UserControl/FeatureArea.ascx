<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="FeatureArea.ascx.cs" Inherits="SolmeMex.UserControl.FeatureArea" %>
