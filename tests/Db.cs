/*
 * Builds a fresh in-memory SQLite database for each test, with its schema created from the
 * xContext model, and gives helpers that save the few rows the tests need: a person, a website, a
 * login and a module. Create must run first, because the other row helpers all take the context it
 * returns. Listen is separate from the database: it answers a single HTTP request and hands back
 * what was sent.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Stubs;
using velvoLix.Basic;
using velvoLix.Model.Infrastructure.Org;
using velvoLix.Model.Module.Basic;
using velvoLix.Model.Portal;
using velvoLix.Model.Security;
using velvoLix.Service.Infrastructure.Org;

namespace tests;

/// <summary>
/// A fresh SQLite database in memory with the schema made from the model, as the start makes it,
/// and the few rows the tests stand on.
/// </summary>
public static class Db
{
    public static xContext Create(params Microsoft.EntityFrameworkCore.Diagnostics.IInterceptor[] interceptors)
    {
        // An in-memory SQLite database lasts only while a connection to it stays open, so the
        // connection is opened here and kept for the context's whole life.
        var connection = new SqliteConnection("DataSource=:memory:");
        connection.Open();
        // SqlServerOnSqlite always goes first in the interceptor list, ahead of any interceptors
        // the caller passes in.
        var context = new xContext(new DbContextOptionsBuilder<xContext>().UseSqlite(connection).AddInterceptors([new SqlServerOnSqlite(), .. interceptors]).Options);
        // EnsureCreated builds the tables directly from the model, with no migrations.
        context.Database.EnsureCreated();
        return context;
    }

    /// <summary>
    /// The person is saved through xPeopleService, so the service's own rules run. The mobile
    /// doubles as the last name, which makes titles such as "Ali 09120000000" tell people apart. A
    /// rejected insert fails the test here.
    /// </summary>
    public static xPeople Person(xContext context, string mobile)
    {
        var person = new xPeople { FirstName = "Ali", LastName = mobile, Mobile = mobile };
        Assert.True(new xPeopleService(context).Insert(person).IsSucced);
        return person;
    }

    /// <summary>
    /// A listener on a free 127.0.0.1 port that answers one request with the status and reply
    /// given, and hands the test what it was sent.
    /// </summary>
    public static (string Address, Task<(string Method, string Path, System.Collections.Specialized.NameValueCollection Headers, string Body)> Received) Listen(int status, string reply)
    {
        // Port 0 makes the system pick a free port. The probe listener is stopped at once so
        // HttpListener can bind that port.
        var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        free.Start();
        var address = $"http://127.0.0.1:{((System.Net.IPEndPoint)free.LocalEndpoint).Port}/";
        free.Stop();
        var listener = new System.Net.HttpListener();
        listener.Prefixes.Add(address);
        listener.Start();
        return (address, Task.Run(() =>
        {
            // Only one GetContext call is made, so only one request is answered; the listener is
            // disposed after it.
            using var _ = listener;
            var call = listener.GetContext();
            var body = new StreamReader(call.Request.InputStream).ReadToEnd();
            call.Response.StatusCode = status;
            call.Response.OutputStream.Write(System.Text.Encoding.UTF8.GetBytes(reply));
            call.Response.Close();
            // The result is returned only after the response is closed, so awaiting Received
            // finishes after the client already has its reply.
            return (call.Request.HttpMethod, call.Request.Url!.AbsolutePath, call.Request.Headers, body);
        }));
    }

    /// <summary>
    /// SaveChanges runs on every call, so generated ids are filled in before later rows point at
    /// them.
    /// </summary>
    public static T Add<T>(xContext context, T entity) where T : class
    {
        context.Add(entity);
        context.SaveChanges();
        return entity;
    }

    public static xWebsite Website(xContext context) => Add(context, new xWebsite
    {
        Title = "site", Domain = "localhost", Favicon = [], PWAIcon = [], LoginIcon = [], SmallMenuIcon = [], BigMenuIcon = []
    });

    /// <summary>
    /// The login expires an hour from now, so it stays live until something ends it early;
    /// GroupTests checks for exactly that.
    /// </summary>
    public static xLogin Login(xContext context, xPeople person, xWebsite website) => Add(context, new xLogin
    {
        xPeopleId = person.Id, xWebsiteId = website.Id, ExpireDate = DateTime.UtcNow.AddHours(1)
    });

    public static xModule Module(xContext context) => Add(context, new xModule { Title = "module", Icon = "i" });
}
