/*
 * Adds, reads, filters and deletes events, where type "1" is news and type "2" is a blog. xUnit
 * makes a new instance for each test, so every test gets its own random lang value and sees only
 * its own events when it filters by lang.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

public class NewsTests
{
    readonly Functions f = new Functions();
    readonly string lang = new Random().Next(100, int.MaxValue).ToString();

    [Fact]
    public void NewsIsAddedSelectedUpdatedAndDeleted()
    {
        // Builds a long body with non-Latin text at the end, which must come back from the
        // database unchanged.
        var body = new string('x', 6000) + "نص";
        var id = f.Events_Add("Opening", new DateTime(2026, 3, 1, 10, 30, 0), "brief", body, "n.jpg", "0", "1", lang);
        var row = f.Events_SelectOne(long.Parse(id), "1");
        Assert.Equal(body, row["E_Desc"]);
        Assert.Equal(new DateTime(2026, 3, 1, 10, 30, 0), row["E_Date"]);
        Assert.Equal(false, row["E_ShowInHome"]);

        f.Events_Update(id, "Opened", new DateTime(2026, 3, 2), "short", "text", "m.jpg", "True", lang);
        row = f.Events_SelectOne(long.Parse(id), "1");
        Assert.Equal("Opened", row["E_Name"]);
        Assert.Equal("m.jpg", row["E_Image"]);
        Assert.Equal(true, row["E_ShowInHome"]);
        f.Events_UpdateShowinHome(id, "0");
        Assert.Equal(false, f.Events_SelectOne(long.Parse(id), "1")["E_ShowInHome"]);

        // Asking for the event with type "2" when it is news finds no row. Events_SelectOne then
        // throws IndexOutOfRangeException, and it does the same once the event is deleted.
        Assert.Throws<IndexOutOfRangeException>(() => f.Events_SelectOne(long.Parse(id), "2"));
        f.Delete_Events(id);
        Assert.Throws<IndexOutOfRangeException>(() => f.Events_SelectOne(long.Parse(id), "1"));
    }

    [Fact]
    public void SelectAllFiltersByShowInHomeUnlessMinusOne()
    {
        var shown = f.Events_Add("shown", new DateTime(2026, 1, 1), "", "", "", "1", "2", lang);
        var hidden = f.Events_Add("hidden", new DateTime(2026, 2, 1), "", "", "", "0", "2", lang);
        f.Events_Add("news", new DateTime(2026, 2, 1), "", "", "", "1", "1", lang);

        Assert.Equal(new[] { shown }, Ids(f.Events_SelectAll("1", "2", lang)));
        Assert.Equal(new[] { hidden }, Ids(f.Events_SelectAll("0", "2", lang)));
        // With -1 both blog events come back, the later-dated one first. The news event is left
        // out because the type is "2".
        Assert.Equal(new[] { hidden, shown }, Ids(f.Events_SelectAll("-1", "2", lang)));
    }

    [Fact]
    public void GetNewsAndTotalsCountNewsAndBlogsApart()
    {
        // Total_News counts type "1" events and Total_Blogs counts type "2" events, whether or not
        // they are shown on the home page.
        int news = f.Total_News(), blogs = f.Total_Blogs();
        var shown = f.Events_Add("home news", DateTime.Now, "", "", "", "1", "1", lang);
        var hidden = f.Events_Add("other news", DateTime.Now, "", "", "", "0", "1", lang);
        var blog = f.Events_Add("blog", DateTime.Now, "", "", "", "1", "2", lang);
        Assert.Equal(news + 2, f.Total_News());
        Assert.Equal(blogs + 1, f.Total_Blogs());

        // GetNews must list shown news only: not hidden news and not blogs.
        var home = Ids(f.GetNews());
        Assert.Contains(shown, home);
        Assert.DoesNotContain(hidden, home);
        Assert.DoesNotContain(blog, home);
    }

    internal static string[] Ids(DataTable dt)
    {
        return dt.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
    }
}
