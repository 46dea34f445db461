<%@ Application Codebehind="Global.asax.cs" Inherits="SolmeMex.Global" Language="C#" %>
