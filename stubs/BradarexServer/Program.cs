// Stands in for the website's requests.php: answers POST /xml_orange/{major.minor}/requests.php on 127.0.0.1 with XML.
// Usage: BradarexServer --port N. Its state is loaded from data.xml beside it and kept in memory only.
// Demo account: demo@example.com with password "demo" (level 1).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using BradarexServer;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

int portIndex = Array.IndexOf(args, "--port");
if (portIndex < 0 || portIndex + 1 >= args.Length || !int.TryParse(args[portIndex + 1], out int port))
{
	Console.Error.WriteLine("usage: BradarexServer --port N");
	return 1;
}

var data = new Data(Path.Combine(AppContext.BaseDirectory, "data.xml"));

var builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
builder.WebHost.ConfigureKestrel(options => options.Listen(IPAddress.Loopback, port));

var app = builder.Build();
app.MapPost("/xml_orange/{version}/requests.php", async (HttpRequest request) =>
{
	var form = await request.ReadFormAsync();
	var fields = form.ToDictionary(x => x.Key, x => x.Value.ToString());
	XElement answer;
	lock (data)
	{
		answer = data.Answer(fields);
	}
	Console.Error.WriteLine($"[server] {fields.GetValueOrDefault("action")} -> {answer.Name} {answer.Attribute("id")}".TrimEnd());
	return Results.Content(answer.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
});

Console.Error.WriteLine($"[server] listening on http://127.0.0.1:{port}");
app.Run();
return 0;
