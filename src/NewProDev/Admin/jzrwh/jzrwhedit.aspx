<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="jzrwhedit.aspx.cs" Inherits="Maticsoft.NewProDev.Admin.jzrwh.SettlementEditPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>结转日维护</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>结转日维护</h3>
        <p>结转说明
            <asp:DropDownList ID="DropDownList1" runat="server">
                <asp:ListItem Value="月结">月结</asp:ListItem>
                <asp:ListItem Value="自然月">自然月</asp:ListItem>
            </asp:DropDownList>
        </p>
        <p>结转日
            <asp:TextBox ID="TextBox2" runat="server" />
            <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="TextBox2" Type="Integer" MinimumValue="0" MaximumValue="31" ErrorMessage="请输入0-31的整数" Display="Dynamic" />
        </p>
        <p>
            <asp:Button ID="btnSaveClass" runat="server" Text="保存" OnClick="btnSaveClass_Click" />
            <asp:Button ID="btnSaveClass0" runat="server" Text="返回" OnClick="btnSaveClass0_Click" CausesValidation="false" />
        </p>
    </form>
</body>
</html>
