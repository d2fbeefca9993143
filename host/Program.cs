// The start: builds its configuration from appsettings.json and runs until stopped.
var builder = WebApplication.CreateBuilder(args);
builder.Configuration.AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"), optional: true);

var app = builder.Build();
app.Run();
