// A plain stand-in of the analytics server, which can't be had here. It listens on 127.0.0.1 at
// the port given on its command line and serves the requests that reach it as an HTTP proxy
// (http_proxy=http://127.0.0.1:PORT), so the library's URLs stay as they are.
// Usage: CommandCenterServer PORT [--disabled]
using System;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

bool disabled = args.Contains("--disabled");
WebApplicationBuilder builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
builder.WebHost.UseUrls("http://127.0.0.1:" + args[0]);
WebApplication app = builder.Build();

// "0" switches the library's analytics off.
app.MapGet("/status", () => disabled ? "0" : "1");

// A batch is an object with gameId and sessions, sent in the form field JSON.
app.MapPost("/api/batch", async (HttpRequest request) =>
{
	if (request.HasFormContentType)
	{
		string json = (await request.ReadFormAsync())["JSON"].ToString();
		try
		{
			using JsonDocument batch = JsonDocument.Parse(json);
			if (batch.RootElement.ValueKind == JsonValueKind.Object && batch.RootElement.TryGetProperty("gameId", out _) && batch.RootElement.TryGetProperty("sessions", out _))
			{
				Console.WriteLine(json);
				return Results.Text("200");
			}
		}
		catch (JsonException)
		{
		}
	}
	return Results.BadRequest();
});

app.Start();
Console.WriteLine("Listening on 127.0.0.1:" + args[0]);
app.WaitForShutdown();
