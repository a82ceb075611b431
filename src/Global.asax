<%@ Application Inherits="SupplierManagement.WebApiApplication" Language="C#" %>
