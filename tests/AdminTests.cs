/*
 * Checks admin login and password change against the live database. IsAdmin gives "0" for a wrong
 * name or password and the admin's id otherwise, and GetAdmin gives "0" for an unknown id. Run
 * binds @name to "editor" in every statement it executes.
 */
using System.Configuration;
using System.Data.SqlClient;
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

    static void Run(string sql)
    {
        using (var conn = new SqlConnection(ConfigurationManager.ConnectionStrings["dorvofen"].ConnectionString))
        {
            var cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@name", "editor");
            conn.Open();
            cmd.ExecuteNonQuery();
        }
    }

    [Fact]
    public void UpdateAdminPassChangesOnlyThatAdminsPassword()
    {
        var id = f.IsAdmin("admin", "admin");
        Run("insert into tbl_Admins (A_UserName, A_Password, A_FullName) values (@name, @name, @name)");
        // The finally block puts the password back to "admin" and removes the editor row, so later
        // tests that log in as admin/admin still pass even when an assertion here fails.
        try
        {
            f.UpdateAdminPass(id, "secret");
            Assert.Equal("0", f.IsAdmin("admin", "admin"));
            Assert.NotEqual("0", f.IsAdmin("admin", "secret"));
            Assert.NotEqual("0", f.IsAdmin("editor", "editor"));
        }
        finally
        {
            f.UpdateAdminPass(id, "admin");
            Run("delete from tbl_Admins where A_UserName = @name");
        }
    }
}
