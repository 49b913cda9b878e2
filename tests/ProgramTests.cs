using FirebirdSql.Data.FirebirdClient;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

public class ProgramTests
{
    readonly string name = Path.Combine(Directory.CreateTempSubdirectory().FullName, "birds");

    void Run(params string[] args)
    {
        using (var process = Process.Start("dotnet", args.Prepend(Path.Combine(AppContext.BaseDirectory, "Program.dll"))))
        {
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }
    }

    [Fact]
    public void WritesEachRowAsOneLineReplacingTheOldFile()
    {
        var connection = "User=SYSDBA;Password=masterkey;Database=" + name + ".fdb;ServerType=1";
        FbConnection.CreateDatabase(connection);
        using (var con = new FbConnection(connection))
        {
            con.Open();
            new FbCommand("CREATE TABLE birds (id INTEGER, name VARCHAR(20))", con).ExecuteNonQuery();
            foreach (var (id, bird) in new (int, object)[] { (1, "wren"), (2, DBNull.Value) })
            {
                var insert = new FbCommand("INSERT INTO birds VALUES (@id, @name)", con);
                insert.Parameters.Add("@id", id);
                insert.Parameters.Add("@name", bird);
                insert.ExecuteNonQuery();
            }
        }
        FbConnection.ClearAllPools();
        File.WriteAllText(name + ".csv", "stale\n");

        Run(name + ".fdb", name, "SELECT id, name FROM birds ORDER BY id");

        Assert.Equal(new[] { "1,wren", "2," }, File.ReadAllLines(name + ".csv"));
    }

    [Fact]
    public void DoesNothingWithTwoArguments()
    {
        Run(name + ".fdb", name);

        Assert.False(File.Exists(name + ".csv"));
    }
}
