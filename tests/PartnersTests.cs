/*
 * Covers partners (agencies) and clients from add through update to delete, comparing totals
 * before and after. Ids reads one integer column, by position, from every row.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

public class PartnersTests
{
    readonly Functions f = new Functions();

    static int[] Ids(DataTable dt, int column)
    {
        return dt.Rows.Cast<DataRow>().Select(r => (int)r[column]).ToArray();
    }

    [Fact]
    public void PartnerIsAddedShownOnHomeMovedToAnotherFamilyAndDeleted()
    {
        var name = Guid.NewGuid().ToString();
        var total = f.Total_Agencies();
        // The 2 puts the partner in grid 2, and "0" keeps it off the home page.
        f.add_agenciy(name, "logo.png", "Egypt", "about", "partner.com", 2, "0");
        Assert.Equal(total + 1, f.Total_Agencies());
        // In selectallagen, column 0 holds the name and column 3 holds the id.
        var id = (int)f.selectallagen().Rows.Cast<DataRow>().Single(r => r[0].ToString() == name)[3];
        var row = f.selectoneag(id);
        Assert.Equal(new object[] { name, "Egypt", "about", id, "logo.png", "partner.com" }, row.ItemArray.Take(6));
        Assert.Contains(id, Ids(f.sp_Grid_SelectAll(2), 3));
        Assert.DoesNotContain(id, Ids(f.GetAGENCIESForhome(), 3));

        f.Agenciey_UpdateHome(id.ToString(), "1");
        Assert.Contains(id, Ids(f.GetAGENCIESForhome(), 3));

        // The update moves the partner to grid 3, and "False" takes it back off the home page.
        f.update_agency(id, "Renamed", "new.png", "Jordan", "about us", "renamed.com", 3, "False");
        Assert.Equal("Jordan", f.selectoneag(id)[1]);
        Assert.Contains(id, Ids(f.sp_Grid_SelectAll(3), 3));
        Assert.DoesNotContain(id, Ids(f.sp_Grid_SelectAll(2), 3));
        Assert.DoesNotContain(id, Ids(f.GetAGENCIESForhome(), 3));

        f.Agenciey_Delete(id);
        Assert.DoesNotContain(id, Ids(f.selectallagen(), 3));
        Assert.Equal(total, f.Total_Agencies());
    }

    [Fact]
    public void ClientIsAddedUpdatedAndDeleted()
    {
        var name = Guid.NewGuid().ToString();
        var total = f.Total_Customers();
        f.add_customer(name, "client.png", "about", "http://client.com");
        Assert.Equal(total + 1, f.Total_Customers());
        var id = (int)f.select_all_customer().Rows.Cast<DataRow>().Single(r => r[1].ToString() == name)[0];
        // select_one_customer returns id, name, about, image, url, which is not the order of
        // add_customer's arguments (name, image, about, url).
        Assert.Equal(new object[] { id, name, "about", "client.png", "http://client.com" }, f.select_one_customer(id).ItemArray);

        f.customer_update(id, "Renamed", "new.png", "about us", "http://new.com");
        Assert.Equal(new object[] { id, "Renamed", "about us", "new.png", "http://new.com" }, f.select_one_customer(id).ItemArray);

        f.Customer_Delete(id);
        Assert.DoesNotContain(id, Ids(f.select_all_customer(), 0));
        Assert.Equal(total, f.Total_Customers());
    }
}
