/*
 * Checks xContext's migrations through the SQL Server provider without a database. The first test
 * compares the Migration subclasses in the context's assembly with the registered ids, their
 * ordinal order, and the order of their ids in the generated script. The second asserts that the
 * model has no change beyond the latest migration.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

namespace tests;

/// <summary>
/// The migrations as SQL Server gets them. The SqlServer provider writes their script without a
/// server, so the connection string names none that runs.
/// </summary>
public class MigrationTests
{
    static xContext SqlServer() => new(new DbContextOptionsBuilder<xContext>()
        .UseSqlServer("Server=localhost;Database=velvoLix;Trusted_Connection=True;TrustServerCertificate=True").Options);

    [Fact]
    public void EveryMigrationIsFoundOnceAndRunsInIdOrderInTheScript()
    {
        using var context = SqlServer();
        var ids = context.GetService<IMigrationsAssembly>().Migrations.Keys.ToList();
        Assert.Equal(typeof(xContext).Assembly.GetTypes().Count(a => a.IsSubclassOf(typeof(Migration))), ids.Count);
        // Ids must already be in ordinal order.
        Assert.Equal(ids.Order(StringComparer.Ordinal), ids);

        var script = context.GetService<IMigrator>().GenerateScript();
        // Each id is searched as the N'...' literal the script writes, so -1 means that migration
        // is missing from the script.
        var positions = ids.Select(id => script.IndexOf($"N'{id}'", StringComparison.Ordinal)).ToList();
        Assert.DoesNotContain(-1, positions);
        Assert.Equal(positions.Order(), positions);
    }

    [Fact]
    public void TheModelHasNoChangesThatNoMigrationHolds()
    {
        using var context = SqlServer();
        Assert.False(context.Database.HasPendingModelChanges());
    }
}
