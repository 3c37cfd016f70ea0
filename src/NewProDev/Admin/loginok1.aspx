<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="loginok1.aspx.cs" Inherits="NewProDev.Admin.loginok1" %>
