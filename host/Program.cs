using Hangfire;
using Hangfire.AspNetCore;
using Hangfire.InMemory;
using Microsoft.EntityFrameworkCore;
using velvoLix.Basic;
using velvoLix.Hangfire;
using xBasic.SMS;
using xLogic.BPM;

// The start: builds its configuration from appsettings.json, registers xContext on the database
// that Database:Provider names (SqlServer unless it says Sqlite), makes the schema and runs until
// stopped. It also starts the Hangfire job server on the same database choice (SQL Server storage,
// or the in-memory storage stand-in beside SQLite); jobs get their xContext from a DI scope.
var builder = WebApplication.CreateBuilder(args);
builder.Configuration.AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"), optional: true);

foreach (var property in typeof(xAppSettings).GetProperties())
    if (builder.Configuration[$"xAppSettings:{property.Name}"] is string value)
        property.SetValue(null, Convert.ChangeType(value, property.PropertyType));
// The Kavenegar SDK stand-in takes its address here; the real SDK has its own.
Kavenegar.KavenegarApi.BaseAddress = xAppSettings.Kavenegar_BaseAddress;

var isSqlite = builder.Configuration["Database:Provider"] == "Sqlite";
var connectionString = builder.Configuration.GetConnectionString("xContext");
builder.Services.AddDbContext<xContext>(options =>
{
    if (isSqlite)
        options.UseSqlite(connectionString).AddInterceptors(new Stubs.SqlServerOnSqlite());
    else
        options.UseSqlServer(connectionString);
});

var app = builder.Build();

// SQL Server gets its schema from the migrations; the SQLite stand-in is made from the model.
using (var scope = app.Services.CreateScope())
{
    var context = scope.ServiceProvider.GetRequiredService<xContext>();
    if (isSqlite)
        context.Database.EnsureCreated();
    else
        context.Database.Migrate();
    // The website being served is the xWebsite row whose Domain the settings name; unset until it exists.
    var domain = builder.Configuration["Website:Domain"];
    xApp.currentxWebsite = new velvoLix.Service.Portal.xWebsiteService(context).FirstOrDefault(a => a.Domain == domain);
    app.Logger.LogInformation("Website served: {Title}", xApp.currentxWebsite?.Title ?? $"none (no xWebsite row with Domain '{domain}')");
}

GlobalConfiguration.Configuration.UseLogProvider(new AspNetCoreLogProvider(app.Services.GetRequiredService<ILoggerFactory>()));
GlobalJobFilters.Filters.Add(new MyJobController());
if (isSqlite)
    xHangfireManager.Init(new InMemoryStorage());
else
    xHangfireManager.Init(connectionString!);
xHangfireManager.EnsureStarted(app.Services.GetRequiredService<IServiceScopeFactory>());
// The queued SMS rows go out through the panel the settings name, every minute.
xSMSSender.Register();
app.Lifetime.ApplicationStopping.Register(xHangfireManager.Stop);

app.Run();
