// Runs the outside-servers stand-in (OutsideServers.cs) until stopped:
//   dotnet run --project stubs -- --port 5090 --Users:0:Username=user1 --Users:0:NationalId=0012345678 ...
using Microsoft.Extensions.Configuration;
using Stubs;

var config = new ConfigurationBuilder().AddCommandLine(args).Build();
using var server = new OutsideServers(config.GetSection("Users").Get<List<UswUser>>()).Start(config.GetValue("port", 5090));
Console.WriteLine($"Outside-servers stand-in listening on {server.BaseAddress}; Ctrl+C stops it.");
server.WaitForShutdown();
