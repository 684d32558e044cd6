// Stands in for the website's requests.php: answers POST /xml_orange/{major.minor}/requests.php on 127.0.0.1 with XML.
// Usage: BradarexServer --port N [--groups] [--refuse ACTION] [--slow ACTION]. Its state is loaded from data.xml beside it
// and kept in memory only. --groups: the site has groups; --refuse ACTION: every request of that action is answered with
// an error; --slow ACTION: every request of that action is answered five seconds late (as over a slow line).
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

int refuseIndex = Array.IndexOf(args, "--refuse");
var data = new Data(Path.Combine(AppContext.BaseDirectory, "data.xml"), args.Contains("--groups"),
	refuseIndex >= 0 && refuseIndex + 1 < args.Length ? args[refuseIndex + 1] : null);

int slowIndex = Array.IndexOf(args, "--slow");
string slowed = slowIndex >= 0 && slowIndex + 1 < args.Length ? args[slowIndex + 1] : null;

var builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
builder.WebHost.ConfigureKestrel(options => options.Listen(IPAddress.Loopback, port));

var app = builder.Build();
app.MapPost("/xml_orange/{version}/requests.php", async (HttpRequest request) =>
{
	var form = await request.ReadFormAsync();
	var fields = form.ToDictionary(x => x.Key, x => x.Value.ToString());
	if (slowed != null && fields.GetValueOrDefault("action") == slowed)
	{
		await System.Threading.Tasks.Task.Delay(5000);
	}
	XElement answer;
	lock (data)
	{
		answer = data.Answer(fields);
	}
	// The answer with its id and extra value, then the key fields of the request (the phone's Firebase id and token, the form).
	string answered = string.Join(" ", new object[] { answer.Name, answer.Attribute("id"), answer.Attribute("extraValue") }.Where(x => x != null));
	string keys = string.Concat(new[] { "deviceId", "notificationToken", "form" }.Where(fields.ContainsKey).Select(x => " " + x + "=" + fields[x]));
	Console.Error.WriteLine($"[server] {fields.GetValueOrDefault("action")} -> {answered}{keys}");
	return Results.Content(answer.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
});

Console.Error.WriteLine($"[server] listening on http://127.0.0.1:{port}");
app.Run();
return 0;
