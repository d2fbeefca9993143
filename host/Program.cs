using Microsoft.EntityFrameworkCore;
using velvoLix.Basic;

// The start: builds its configuration from appsettings.json, registers xContext on the database
// that Database:Provider names (SqlServer unless it says Sqlite), makes the schema and runs until
// stopped.
var builder = WebApplication.CreateBuilder(args);
builder.Configuration.AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"), optional: true);

foreach (var property in typeof(xAppSettings).GetProperties())
    if (builder.Configuration[$"xAppSettings:{property.Name}"] is string value)
        property.SetValue(null, Convert.ChangeType(value, property.PropertyType));

var isSqlite = builder.Configuration["Database:Provider"] == "Sqlite";
var connectionString = builder.Configuration.GetConnectionString("xContext");
builder.Services.AddDbContext<xContext>(options =>
{
    if (isSqlite)
        options.UseSqlite(connectionString);
    else
        options.UseSqlServer(connectionString);
});

var app = builder.Build();

// SQL Server gets its schema from the migrations; the SQLite stand-in is made from the model.
using (var scope = app.Services.CreateScope())
{
    var database = scope.ServiceProvider.GetRequiredService<xContext>().Database;
    if (isSqlite)
        database.EnsureCreated();
    else
        database.Migrate();
}

app.Run();
