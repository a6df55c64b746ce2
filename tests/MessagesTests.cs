/*
 * Covers general data saved by id and contact messages listed by type. Random ids and types of
 * 1000 or more make clashes with existing rows unlikely, though not impossible.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

public class MessagesTests
{
    readonly Functions f = new Functions();

    [Fact]
    public void GeneralDataIsAddedWhenMissingAndUpdatedAfter()
    {
        var id = new Random().Next(1000, int.MaxValue);
        // An id with no row gives an empty string rather than null.
        Assert.Equal("", f.SP_General_Data_SelectOne(id.ToString()));
        f.SP_General_Data_Save(id, "first");
        Assert.Equal("first", f.SP_General_Data_SelectOne(id.ToString()));
        f.SP_General_Data_Save(id, "second");
        var rows = f.SP_General_Data_SelectAll().Rows.Cast<DataRow>().Where(r => (int)r["GD_ID"] == id);
        // The second save must overwrite the first, leaving exactly one row for the id.
        Assert.Equal("second", rows.Single()["GD_Description"]);
    }

    [Fact]
    public void ContactMessagesAreListedByTypeNewestFirstAndDeleted()
    {
        var type = new Random().Next(1000, int.MaxValue).ToString();
        f.SP_ContactUs_Save("Ali", "ali@example.com", "first", "details", type);
        f.SP_ContactUs_Save("Mona", "mona@example.com", "second", "details", type);
        var rows = f.SP_ContactUs_SelectAll(type).Rows.Cast<DataRow>().ToArray();
        // The message saved later comes first.
        Assert.Equal(new[] { "second", "first" }, rows.Select(r => r["CU_Subject"].ToString()));
        var id = (int)rows[1]["CU_ID"];
        Assert.Equal("Ali", f.SP_ContactUs_SelectOne(id)["CU_FullName"]);

        f.SP_ContactUs_Delete(id);
        Assert.Single(f.SP_ContactUs_SelectAll(type).Rows);
    }
}
