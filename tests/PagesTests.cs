/*
 * Covers static pages, which double as menu entries. AddPage finds a new page's id by its unique
 * Guid name. Menu gives the ids in menu order, and new pages go to its end.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

public class PagesTests
{
    readonly Functions f = new Functions();

    int AddPage(string name)
    {
        f.sp_CompanyData_Add(name, "text", "page.jpg");
        return (int)f.E_CompanyData_SelectAll(0).Rows.Cast<DataRow>().Single(r => r["CD_EDataTypeName"].ToString() == name)["CD_ID"];
    }

    int[] Menu()
    {
        return f.E_CompanyData_SelectAll(0).Rows.Cast<DataRow>().Select(r => (int)r["CD_ID"]).ToArray();
    }

    [Fact]
    public void PageIsAddedUpdatedHiddenAndDeleted()
    {
        var id = AddPage(Guid.NewGuid().ToString());
        var row = f.E_CompanyData_SelectOne(id);
        Assert.Equal(true, row["CD_Active"]);
        Assert.Equal(id, Menu().Last());

        f.E_CompanyData_Update(id, "About", "About us", "about.jpg");
        Assert.Equal("About us", f.E_CompanyData_SelectOne(id)["CD_EDataTypeText"]);
        // After the image is deleted, the field holds an empty string, not null.
        f.E_CompanyData_DeleteImage(id);
        Assert.Equal("", f.E_CompanyData_SelectOne(id)["CD_Image"]);

        Assert.Contains(id, f.select_sub_menu(0).Rows.Cast<DataRow>().Select(r => (int)r["CD_ID"]));
        // An inactive page leaves the sub menu but stays in the full menu list.
        f.sp_Menu_UpdateActive(id, 0);
        Assert.DoesNotContain(id, f.select_sub_menu(0).Rows.Cast<DataRow>().Select(r => (int)r["CD_ID"]));
        Assert.Contains(id, Menu());

        f.sp_delete_static_page(id.ToString());
        Assert.DoesNotContain(id, Menu());
    }

    [Fact]
    public void MenuMovesSwapNeighboursAndStopAtEitherEnd()
    {
        int a = AddPage(Guid.NewGuid().ToString()), b = AddPage(Guid.NewGuid().ToString());
        // Moving with false puts a page one place earlier, and moving with true puts it one place
        // later. Moving the last page later, or the first page earlier, changes nothing.
        f.SP_Menu_Move(b, false);
        Assert.Equal(new[] { b, a }, Menu().Skip(Menu().Length - 2));
        f.SP_Menu_Move(a, true);
        Assert.Equal(new[] { b, a }, Menu().Skip(Menu().Length - 2));
        f.SP_Menu_Move(b, true);
        Assert.Equal(new[] { a, b }, Menu().Skip(Menu().Length - 2));

        var first = Menu()[0];
        var before = Menu();
        f.SP_Menu_Move(first, false);
        Assert.Equal(before, Menu());
        f.sp_delete_static_page(a.ToString());
        f.sp_delete_static_page(b.ToString());
    }
}
