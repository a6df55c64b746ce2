/*
 * Checks that comments start unapproved, that approving and deleting them works, and that
 * SelectAll's event and approval filters work. Each comment hangs off a fresh event from AddEvent,
 * whose id Events_Add returns as a string.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

public class CommentsTests
{
    readonly Functions f = new Functions();

    int AddEvent()
    {
        return int.Parse(f.Events_Add("commented", DateTime.Now, "", "", "", "1", "2", "1"));
    }

    string[] Texts(DataTable dt)
    {
        return dt.Rows.Cast<DataRow>().Select(r => r["C_Text"].ToString()).ToArray();
    }

    [Fact]
    public void CommentWaitsUntilApprovedAndIsDeleted()
    {
        var e = AddEvent();
        f.sp_Comments_Add(e, "Sara", "Nice");
        // In sp_Comments_SelectAll, -1 as the second argument means no approval filter, 0 means
        // waiting only and 1 means approved only.
        var row = f.sp_Comments_SelectAll(e, -1).Rows.Cast<DataRow>().Single();
        Assert.Equal(false, row["C_Active"]);
        // The comment's date is set by the database, so the test only checks it is within the last
        // day.
        Assert.True((DateTime)row["C_Date"] > DateTime.Now.AddDays(-1));
        var id = row["C_ID"].ToString();

        f.Comment_UpdateShowinHome(id, "1");
        Assert.Equal(true, f.sp_Comments_SelectOne(long.Parse(id))["C_Active"]);
        f.Delete_Comment(id);
        Assert.Empty(f.sp_Comments_SelectAll(e, -1).Rows);
    }

    [Fact]
    public void SelectAllFiltersByEventAndApprovalWhenGiven()
    {
        int a = AddEvent(), b = AddEvent();
        var tag = Guid.NewGuid().ToString();
        f.sp_Comments_Add(a, "x", "a approved " + tag);
        f.sp_Comments_Add(a, "x", "a waiting " + tag);
        f.sp_Comments_Add(b, "x", "b waiting " + tag);
        var approved = f.sp_Comments_SelectAll(a, -1).Rows.Cast<DataRow>().Single(r => r["C_Text"].ToString().StartsWith("a approved"));
        f.Comment_UpdateShowinHome(approved["C_ID"].ToString(), "1");

        Assert.Equal(new[] { "a approved " + tag }, Texts(f.sp_Comments_SelectAll(a, 1)));
        Assert.Equal(new[] { "a waiting " + tag }, Texts(f.sp_Comments_SelectAll(a, 0)));
        Assert.Equal(2, f.sp_Comments_SelectAll(a, -1).Rows.Count);
        // -1 as the event selects comments of all events, so only texts carrying this run's tag
        // are compared. Comments left by other tests also match the filter.
        var waiting = Texts(f.sp_Comments_SelectAll(-1, 0)).Where(t => t.EndsWith(tag)).OrderBy(t => t);
        Assert.Equal(new[] { "a waiting " + tag, "b waiting " + tag }, waiting);
        Assert.Equal(3, Texts(f.sp_Comments_SelectAll(-1, -1)).Count(t => t.EndsWith(tag)));
    }
}
