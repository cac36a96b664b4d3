/*
 * Drives the program whose entry point lives in CDSLib's assembly from end to end, against a local
 * PostgreSQL database, by feeding console input and capturing console output. Before each test,
 * the constructor empties the users table and reseeds alice and bob with the comment old. Comments
 * then shows which rows changed. Run passes the server, followed by ippbx as user and password, as
 * arguments, and returns the entry point's return value together with everything it printed.
 */
using System;
using System.IO;
using IpPbx.Samples.Shared;
using Npgsql;
using Xunit;

public class ProgramTests
{
    private static readonly NpgsqlDataSource Database = NpgsqlDataSource.Create("Host=localhost;Username=ippbx;Password=ippbx;Database=ippbx");

    public ProgramTests() => Database.CreateCommand("DELETE FROM users; INSERT INTO users VALUES ('alice', 'old'), ('bob', 'old')").ExecuteNonQuery();

    /// <summary>
    /// Returns, for example, alice=new,bob=old, with the rows joined in name order.
    /// </summary>
    private static object Comments() => Database.CreateCommand("SELECT string_agg(name || '=' || comment, ',' ORDER BY name) FROM users").ExecuteScalar();

    private static (object, String) Run(String input, String server)
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        return (typeof(CDSLib).Assembly.EntryPoint.Invoke(null, new object[] { new[] { server, "ippbx", "ippbx" } }), output.ToString());
    }

    [Fact]
    public void EditStoresTheCommentForThatUserAlone()
    {
        var (code, output) = Run("alice\nnew\n", "localhost");
        Assert.Equal(0, code);
        Assert.Contains("Process completed", output);
        Assert.Equal("alice=new,bob=old", Comments());
    }

    [Fact]
    public void UnreachableServerFailsWithoutAsking()
    {
        // A host under .invalid never resolves, so the connection test fails before any prompt
        // appears.
        var (code, output) = Run("", "nohost.invalid");
        Assert.Equal(-1, code);
        Assert.Contains("Connection Test for Server 'nohost.invalid' failed", output);
        Assert.DoesNotContain("Please enter", output);
    }

    [Fact]
    public void UnknownUsernameChangesNothing()
    {
        var (code, output) = Run("carol\nx\n", "localhost");
        Assert.Equal(-1, code);
        Assert.Contains("Exception catched", output);
        Assert.Equal("alice=old,bob=old", Comments());
    }
}
