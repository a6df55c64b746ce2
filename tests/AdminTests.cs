using Xunit;

public class AdminTests
{
    readonly Functions f = new Functions();

    [Fact]
    public void AdminLogsInWithTheRightPasswordOnly()
    {
        var id = f.IsAdmin("admin", "admin");
        Assert.NotEqual("0", id);
        Assert.Equal("Administrator", f.GetAdmin(id));
        Assert.Equal("0", f.IsAdmin("admin", "wrong"));
        Assert.Equal("0", f.GetAdmin("-1"));
    }

    [Fact]
    public void UpdateAdminPassChangesThePassword()
    {
        try
        {
            f.UpdateAdminPass("secret");
            Assert.Equal("0", f.IsAdmin("admin", "admin"));
            Assert.NotEqual("0", f.IsAdmin("admin", "secret"));
        }
        finally
        {
            f.UpdateAdminPass("admin");
        }
    }
}
