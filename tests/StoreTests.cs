/*
 * Exercises the generic service layer over xContext. It covers insert, update, soft delete and
 * chained Where/OrderBy/Top reads on xAccount, and checks that the context and database stay
 * usable after failed writes. It also runs raw parameterised SQL through SelectSql and checks the
 * Serilog events written for each result. Most tests use Db.Create. The recovery test opens two
 * contexts over one temporary SQLite file, so a lock left behind by the first would surface as a
 * timeout in the second.
 */
using System.Net;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using velvoLix.Basic;
using velvoLix.Model.Finance;
using velvoLix.Service.Finance;

namespace tests;

public class StoreTests
{
    /// <summary>
    /// Collects Serilog events in memory. The list is locked on every write and read because events
    /// may arrive from more than one thread.
    /// </summary>
    private class Sink : ILogEventSink
    {
        public List<LogEvent> Events { get; } = new();
        public void Emit(LogEvent logEvent) { lock (Events) Events.Add(logEvent); }
    }

    [Fact]
    public void InsertUpdateSoftDeleteAndChainedReads()
    {
        using var context = Db.Create();
        var service = new xAccountService(context);
        foreach (var title in new[] { "b", "a", "c" })
            Assert.True(service.Insert(new xAccount { Title = title }).IsSucced);

        // "c" is filtered out and the rest are sorted, so Top(1) over "a","b" yields exactly "a".
        var account = service.Where(a => a.Title != "c").OrderBy(a => a.Title).Top(1).ToList().Single();
        Assert.Equal("a", account.Title);

        account.Title = "z";
        Assert.True(new xAccountService(context).Update(account).IsSucced);
        Assert.Equal("z", new xAccountService(context).GetById(account.Id).Title);

        // Delete is a soft delete: GetById still finds the row, now with IsRemoved set and
        // RemovedOn stamped.
        Assert.True(new xAccountService(context).Delete(account).IsSucced);
        var removed = new xAccountService(context).GetById(account.Id);
        Assert.True(removed.IsRemoved);
        Assert.NotNull(removed.RemovedOn);
    }

    [Fact]
    public void AFailedWriteOrAMissingDeleteLeavesTheContextAndTheDatabaseWritable()
    {
        var file = Path.Combine(Path.GetTempPath(), $"store-{Guid.NewGuid():N}.db");
        // Default Timeout=2 makes the second connection give up after two seconds, instead of
        // hanging, if the first still holds a write lock.
        xContext Open() => new(new DbContextOptionsBuilder<xContext>().UseSqlite($"Data Source={file};Default Timeout=2").Options);
        using (var first = Open())
        using (var second = Open())
        {
            first.Database.EnsureCreated();
            var service = new xAccountService(first);
            // A random xPeopleId points at no row and the insert must fail. The next insert on the
            // same context must still succeed, so the failed entity can't be left pending.
            Assert.False(service.Insert(new xAccount { Title = "a", xPeopleId = Guid.NewGuid() }).IsSucced);
            var account = new xAccount { Title = "b" };
            Assert.True(service.Insert(account).IsSucced);
            // The same holds for Update: a failed update with a dangling xPeopleId must not block
            // the valid update that follows.
            Assert.False(service.Update(new xAccount { Id = account.Id, Title = "c", xPeopleId = Guid.NewGuid() }).IsSucced);
            Assert.True(service.Update(new xAccount { Id = account.Id, Title = "d" }).IsSucced);

            // Deleting an id that doesn't exist reports 404 rather than succeeding silently.
            Assert.Equal(HttpStatusCode.NotFound, new xAccountService(first).DeleteById(Guid.NewGuid()).StatusCode);
            // A write through the second connection succeeds only if the failed writes on the
            // first left no open transaction locking the file.
            Assert.True(new xAccountService(second).Insert(new xAccount { Title = "e" }).IsSucced);
            // Exactly "d" and "e" remain, which proves the failed update "c" never reached the
            // database.
            Assert.Equal(new[] { "d", "e" }, new xAccountService(second).OrderBy(a => a.Title).ToList().Select(a => a.Title));
        }
        // Pooled SQLite connections keep the file open, so they are cleared before File.Delete can
        // remove it.
        SqliteConnection.ClearAllPools();
        File.Delete(file);
    }

    [Fact]
    public void SelectSqlReturnsTheRowsAsADataTableWithParameters()
    {
        using var context = Db.Create();
        new xAccountService(context).Insert(new xAccount { Title = "a" });
        new xAccountService(context).Insert(new xAccount { Title = "b" });

        // Dictionary keys carry no "@"; the query's @title is bound from the key "title".
        var result = context.SelectSql("SELECT Title FROM tbl_fince_xAccount WHERE Title = @title", new() { { "title", "b" } });

        Assert.True(result.IsSucced, result.Description);
        Assert.Equal("b", ((System.Data.DataTable)result.Data!).Rows.Cast<System.Data.DataRow>().Single()["Title"]);
        // An unknown table gives a failed result instead of an exception.
        Assert.False(context.SelectSql("SELECT * FROM missing", new()).IsSucced);
    }

    [Fact]
    public void EachResultIsLoggedThroughSerilog()
    {
        var sink = new Sink();
        // Log.Logger is process-wide. The minimum level is Verbose because successful results are
        // logged at Verbose and would otherwise be dropped.
        Log.Logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.Sink(sink).CreateLogger();
        using var context = Db.Create();
        var account = new xAccount { Title = "a" };
        new xAccountService(context).Insert(account);
        // Inserting the same entity again reuses its Id, so this insert fails and produces the
        // single Error event checked below.
        new xAccountService(context).Insert(account);

        List<LogEvent> events;
        // Serilog renders string property values with quotes, so the entity name is compared as
        // "\"xAccount\"".
        lock (sink.Events) events = sink.Events.Where(e => e.Properties.TryGetValue("Entity", out var v) && v.ToString() == "\"xAccount\"").ToList();
        var success = events.Single(e => e.Properties["EntityId"].ToString() == account.Id.ToString());
        Assert.Equal(LogEventLevel.Verbose, success.Level);
        Assert.Equal("Success", success.Properties["Result"].ToString());
        Assert.Equal("Data", success.Properties["EventType"].ToString());
        var failure = events.Single(e => e.Level == LogEventLevel.Error);
        Assert.Equal("Exception", failure.Properties["Result"].ToString());
        Assert.NotNull(failure.Exception);
    }
}
