/*
 * Runs one ad through add, list, lookup, update and delete. A fresh Guid in the url lets Find pick
 * out this ad among rows left by earlier runs. The assembly attribute turns off parallel runs for
 * every test class here, because several of them compare table totals before and after.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AdsTests
{
    readonly Functions f = new Functions();

    static DataRow Find(DataTable dt, string url)
    {
        return dt.Rows.Cast<DataRow>().SingleOrDefault(r => r["url"].ToString() == url);
    }

    [Fact]
    public void AdsAreAddedListedChangedAndDeleted()
    {
        var url = "example.com/" + Guid.NewGuid();
        var total = f.Total_Ads();
        f.InsertAds("banner.swf", url);
        Assert.Equal(total + 1, f.Total_Ads());
        var id = Find(f.getAds(""), url)["id"].ToString();
        Assert.Equal(url, f.getAds(id).Rows.Cast<DataRow>().Single()["url"]);
        Assert.Equal("banner.swf", f.select_one_flash(int.Parse(id))["image"]);
        // getHomeAds has to put the ad added a moment ago in its first row.
        Assert.Equal(id, f.getHomeAds().Rows[0]["id"].ToString());

        f.updateAds(id, "new.swf", url + "/new");
        Assert.Equal("new.swf", Find(f.getAds(id), url + "/new")["image"]);

        f.DeleteAds(int.Parse(id));
        Assert.Null(Find(f.getAds(""), url + "/new"));
        Assert.Equal(total, f.Total_Ads());
    }
}
