<%@ Page Language="C#" %>
<script runat="server">
    protected void Add_Click(object sender, EventArgs e)
    {
        Functions f = new Functions();
        if (Family.SelectedValue == "client")
        {
            string logo = f.imgValid(Logo, 350, 100, Server.MapPath("~/uploadImages/"), 3);
            f.add_customer(Name.Text, logo, Description.Text, Url.Text);
            f.write_customers_xml_file();
        }
        else
        {
            int family = int.Parse(Family.SelectedValue);
            string logo = f.imgValid(Logo, 350, 100, Server.MapPath("~/uploadImages/"), 1);
            f.add_agenciy(Name.Text, logo, Country.Text, Description.Text, Url.Text, family, "1");
            f.write_agency_xml_file(family);
        }
    }

    protected void Page_PreRender(object sender, EventArgs e)
    {
        Functions f = new Functions();
        Partners.DataSource = f.selectallagen();
        Clients.DataSource = f.select_all_customer();
        DataBind();
    }
</script>
<html>
<head><title>Partners and clients</title></head>
<body>
    <form runat="server" enctype="multipart/form-data">
        <p>Name <asp:TextBox ID="Name" runat="server" /> Country <asp:TextBox ID="Country" runat="server" /></p>
        <p>Description <asp:TextBox ID="Description" runat="server" /> Url <asp:TextBox ID="Url" runat="server" /></p>
        <p>
            <asp:DropDownList ID="Family" runat="server">
                <asp:ListItem Value="1">Partner, family 1</asp:ListItem>
                <asp:ListItem Value="2">Partner, family 2</asp:ListItem>
                <asp:ListItem Value="3">Partner, family 3</asp:ListItem>
                <asp:ListItem Value="client">Client</asp:ListItem>
            </asp:DropDownList>
            Logo <asp:FileUpload ID="Logo" runat="server" />
            <asp:Button ID="Add" runat="server" Text="Add" OnClick="Add_Click" />
        </p>
        <h2>Partners</h2>
        <asp:GridView ID="Partners" runat="server" />
        <h2>Clients</h2>
        <asp:GridView ID="Clients" runat="server" />
    </form>
</body>
</html>
