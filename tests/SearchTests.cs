/*
 * Saves a news item, a blog post and a product each carrying a fresh random word, plus one item
 * without it, and checks that search_all returns exactly those three as a kind label and id.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

public class SearchTests
{
    readonly Functions f = new Functions();

    [Fact]
    public void SearchFindsNewsBlogsAndProducts()
    {
        var word = Guid.NewGuid().ToString("N");
        var news = f.Events_Add("News", DateTime.Now, "", "about " + word, "", "1", "1", "1");
        // The word is upper-cased here and still found, so the search ignores case; the seventh
        // argument "2" instead of "1" makes this a blog rather than news.
        var blog = f.Events_Add("Blog " + word.ToUpper(), DateTime.Now, "", "", "", "1", "2", "1");
        var product = f.SP_Products_Save("Lamp", 1, "1", "a " + word + " lamp", "", "1");
        f.Events_Add("Other", DateTime.Now, "", "", "", "1", "1", "1");

        // Sorted because the order of the search rows is not what the test checks.
        var hits = f.search_all(word).Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]).OrderBy(h => h);
        Assert.Equal(new[] { "blog " + blog, "news " + news, "product " + product }, hits);
    }
}
