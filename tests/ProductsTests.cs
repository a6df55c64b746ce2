/*
 * Tests the product, picture, search-paging and department lookups of Functions against a live
 * database. Each instance draws a random language number and tags every product it saves with it,
 * so queries filtered by that language see only that test's rows. Only the first test deletes what
 * it creates; the others leave their products behind, which the language tag keeps out of later
 * runs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

public class ProductsTests
{
    readonly Functions f = new Functions();
    /// <summary>
    /// Next(100, int.MaxValue) yields 100 up to int.MaxValue - 1, so the lang - 1 used for the
    /// decoy product never underflows and stays a different, positive number.
    /// </summary>
    readonly int lang = new Random().Next(100, int.MaxValue);

    string[] Names(DataTable dt)
    {
        // Keeps the rows in the order the query returned them, so the assertions that use this
        // check ordering as well as content.
        return dt.Rows.Cast<DataRow>().Select(r => r["P_Name"].ToString()).ToArray();
    }

    [Fact]
    public void ProductIsSavedWithPicturesAndDeletedWithThem()
    {
        // Needs at least two categories in the database; with fewer, reading categories[1] throws
        // before anything is saved.
        var categories = f.SP_Category_SelectAll().Rows.Cast<DataRow>().Select(r => (int)r["C_ID"]).ToArray();
        int first = categories[0], second = categories[1];
        var total = f.Total_Products();
        // The new id comes back as a string. The price goes in as text and is read back unchanged
        // as "10.5".
        var id = int.Parse(f.SP_Products_Save("Chair", first, "10.5", "wooden", "chair.png", lang.ToString()));
        Assert.Equal(total + 1, f.Total_Products());
        var row = f.SP_ProductUser_SelectOne(id);
        Assert.Equal("10.5", row["P_Price"]);
        // The single-product row carries both the English and the Arabic name of its category, so
        // both must follow the category id.
        Assert.Equal(f.GetCategoryName(first), row["C_EName"]);
        Assert.Equal(f.GetCategoryNameArabic(first), row["C_AName"]);

        f.SP_Products_Update(id, "Table", second, "20", "oak", "table.png", lang.ToString());
        row = f.SP_ProductUser_SelectOne(id);
        Assert.Equal("Table", row["P_Name"]);
        Assert.Equal(f.GetCategoryName(second), row["C_EName"]);

        f.SP_ProductImages_Save(id, "a.jpg");
        f.SP_ProductImages_Save(id, "b.jpg");
        var pictures = f.SP_ProductImages_SelectAll(id).Rows.Cast<DataRow>().ToArray();
        Assert.Equal(new[] { "a.jpg", "b.jpg" }, pictures.Select(r => r["PI_Image"].ToString()));
        // Removes only the first picture by its PI_ID, leaving "b.jpg" as the one remaining row.
        f.SP_ProductImages_Delete((int)pictures[0]["PI_ID"]);
        Assert.Single(f.SP_ProductImages_SelectAll(id).Rows);

        // Deleting returns the product's own picture name, which the update changed from
        // "chair.png" to "table.png". Its remaining gallery pictures go with it.
        Assert.Equal("table.png", f.SP_Products_Delete(id));
        Assert.Empty(f.SP_ProductImages_SelectAll(id).Rows);
        Assert.Equal(total, f.Total_Products());
    }

    [Fact]
    public void SelectallMatchesNameInOneLanguageWithAndWithoutCategory()
    {
        f.SP_Products_Save("Red chair", 1, "1", "", "", lang.ToString());
        f.SP_Products_Save("red table", 2, "1", "", "", lang.ToString());
        // Same name under another language, so it must not appear in any of the lang queries
        // below.
        f.SP_Products_Save("Red chair", 1, "1", "", "", (lang - 1).ToString());

        // "RED" finds both "Red chair" and "red table", so matching ignores case; -1 means no
        // category filter.
        Assert.Equal(new[] { "Red chair", "red table" }, Names(f.SP_Products_Selectall("RED", -1, lang)));
        Assert.Equal(new[] { "red table" }, Names(f.SP_Products_Selectall("red", 2, lang)));
        // "chair" matches inside "Red chair", so the name is matched as a substring, not only from
        // the start.
        Assert.Equal(new[] { "Red chair" }, Names(f.SP_Products_Selectall("chair", -1, lang)));
    }

    [Fact]
    public void Selectall1PagesAndOrdersOneCategoryOrAll()
    {
        // Saved out of alphabetical order so that ordering by P_ID (insert order) and by P_Name
        // give different results.
        foreach (var name in new[] { "B", "A", "E", "C", "D" })
            f.SP_Products_Save(name, 1, "1", "", "", lang.ToString());
        f.SP_Products_Save("F", 2, "1", "", "", lang.ToString());

        // Arguments are language, category expression, page number, page size and order. Page 1 of
        // size 2 in category 1, sorted by name: A, B.
        Assert.Equal(new[] { "A", "B" }, Names(f.SP_Products_Selectall1(lang, "1", "1", 2, "P_Name")));
        // Page 3 of size 2 over the five names A to E starts at the fifth, leaving only E.
        Assert.Equal(new[] { "E" }, Names(f.SP_Products_Selectall1(lang, "1", "3", 2, "P_Name")));
        Assert.Equal(new[] { "E", "D" }, Names(f.SP_Products_Selectall1(lang, "1", "1", 2, "P_Name DESC")));
        // Passing the column name itself as the category matches every category, so F from
        // category 2 joins in: F, E, D, C.
        Assert.Equal(new[] { "F", "E", "D", "C" }, Names(f.SP_Products_Selectall1(lang, "tb_Products.C_ID", "1", 4, "P_Name desc")));
        Assert.Equal(new[] { "B", "A", "E", "C", "D", "F" }, Names(f.SP_Products_Selectall1(lang, "tb_Products.C_ID", "1", 10, "P_ID")));

        // Totals are page counts as strings: 5 products in category 1 at 2 per page give 3 pages.
        Assert.Equal("3", f.GetProductsTotal(lang, "1", 2));
        // All 6 products at 3 per page give 2 pages.
        Assert.Equal("2", f.GetProductsTotal(lang, "tb_Products.C_ID", 3));
    }

    [Fact]
    public void Selectall1RefusesAnOrderThatIsNoColumn()
    {
        // The order text is checked against column names, and the server refuses it with an error
        // that quotes it in lower case.
        var e = Assert.Throws<SqlException>(() => f.SP_Products_Selectall1(lang, "1", "1", 2, "P_Name;DELETE"));
        Assert.Contains("\"p_name;delete\" does not exist", e.Message);
    }

    [Fact]
    public void DepartmentNamesAreReadAndUnknownIsZero()
    {
        Assert.Equal("Department", f.GetETypeName(1));
        Assert.Equal("القسم", f.GetArabicTypeName(1));
        // An unknown type id returns the string "0" in both languages rather than null or an
        // error.
        Assert.Equal("0", f.GetETypeName(-1));
        Assert.Equal("0", f.GetArabicTypeName(-1));
    }
}
