<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="oSoWeb._Default" %>
<!DOCTYPE html>
<html>
<head>
    <title>Employees</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="EmployeeGridView" runat="server" />
    </form>
</body>
</html>
