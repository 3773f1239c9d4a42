// Stand-in for the messaging services the program talks to, for running and testing it on a
// machine without them. One small web app on 127.0.0.1 that answers:
//   GET  /index.php/smsapi/httpapi/?...receiver=..&sms=..   the SMS gateway (SENDMESSAGE)
//   GET  /                                                   the connection check (answers 200)
//   POST /api/send   multipart: mobile, message, ... + files  the WhatsApp message API (SMSWHATSAPP)
//   GET  /web/send?phone=N                                   WhatsApp Web: a chat for the number with
//   POST /web/upload                                         a file input and a send button (WHATSAPPAUTOMATION)
// Every message is printed and appended as one JSON line to <logdir>/messages.log; received files
// are saved beside it as <logdir>/<n>-<file name>, and the line names them.
// Usage: MessageGateway <logdir> [port]   (port 8085 by default; 0 = any free port)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace MessageGatewayStandIn
{
    public static class Program
    {
        static string logdir;
        static int fileno;
        static readonly object loglock = new object();

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: MessageGateway <logdir> [port]");
                return 2;
            }
            logdir = Path.GetFullPath(args[0]);
            Directory.CreateDirectory(logdir);
            int port = args.Length > 1 ? int.Parse(args[1]) : 8085;

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            var app = builder.Build();

            // SMS gateway: the query SENDMESSAGE builds
            app.MapGet("/index.php/smsapi/httpapi/", (HttpContext c) =>
            {
                var q = c.Request.Query;
                Log(new Dictionary<string, object> { ["kind"] = "sms", ["receiver"] = q["receiver"].ToString(), ["route"] = q["route"].ToString(), ["sender"] = q["sender"].ToString(), ["sms"] = q["sms"].ToString() });
                return "OK";
            });
            // connection check
            app.MapGet("/", () => "OK");

            // WhatsApp message API
            app.MapPost("/api/send", async (HttpContext c) =>
            {
                var form = await c.Request.ReadFormAsync();
                var entry = new Dictionary<string, object> { ["kind"] = "api" };
                foreach (var f in form) entry[f.Key] = f.Value.ToString();
                entry["files"] = await Save(form.Files);
                Log(entry);
                return Results.Json(new { status = "success" });
            });

            // WhatsApp Web: the chat page and its upload
            app.MapGet("/web/send", (HttpContext c) => Results.Content(Page(c.Request.Query["phone"].ToString()), "text/html"));
            app.MapPost("/web/upload", async (HttpContext c) =>
            {
                var form = await c.Request.ReadFormAsync();
                Log(new Dictionary<string, object> { ["kind"] = "web", ["phone"] = form["phone"].ToString(), ["files"] = await Save(form.Files) });
                return "OK";
            });

            app.Start();
            var address = app.Services.GetService(typeof(IServer)) is IServer server ? server.Features.Get<IServerAddressesFeature>().Addresses.First() : "";
            Console.WriteLine("listening on 127.0.0.1:" + new Uri(address).Port);
            Console.Out.Flush();
            app.WaitForShutdown();
            return 0;
        }

        static async Task<List<object>> Save(IFormFileCollection files)
        {
            var saved = new List<object>();
            foreach (var f in files)
            {
                string name;
                lock (loglock) name = (++fileno) + "-" + Path.GetFileName(f.FileName);
                using (var s = File.Create(Path.Combine(logdir, name))) await f.CopyToAsync(s);
                saved.Add(new Dictionary<string, object> { ["field"] = f.Name, ["name"] = f.FileName, ["size"] = f.Length, ["saved"] = name });
            }
            return saved;
        }

        static void Log(Dictionary<string, object> entry)
        {
            string line = JsonSerializer.Serialize(entry, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
            lock (loglock)
            {
                File.AppendAllText(Path.Combine(logdir, "messages.log"), line + "\n");
                Console.WriteLine(line);
                Console.Out.Flush();
            }
        }

        // One chat: the number, a file input and a send button. Send uploads the file and then
        // shows a sent tick (span data-icon="msg-check"), which the automation waits for.
        static string Page(string phone)
        {
            string p = System.Net.WebUtility.HtmlEncode(phone);
            return "<!DOCTYPE html><html><head><title>WhatsApp</title></head><body>\n" +
                "<header id=\"main\"><span title=\"" + p + "\">" + p + "</span></header>\n" +
                "<div id=\"messages\"></div>\n" +
                "<input type=\"file\" id=\"attach\">\n" +
                "<button id=\"send\" aria-label=\"Send\"><span data-icon=\"send\">Send</span></button>\n" +
                "<script>\n" +
                "document.getElementById('send').onclick = function () {\n" +
                "  var f = document.getElementById('attach').files[0]; if (!f) return;\n" +
                "  var d = new FormData(); d.append('phone', '" + System.Web.HttpUtility.JavaScriptStringEncode(phone) + "'); d.append('file', f, f.name);\n" +
                "  fetch('/web/upload', { method: 'POST', body: d }).then(function (r) { if (r.ok) {\n" +
                "    var m = document.createElement('div'); m.textContent = f.name;\n" +
                "    var t = document.createElement('span'); t.setAttribute('data-icon', 'msg-check'); m.appendChild(t);\n" +
                "    document.getElementById('messages').appendChild(m); } });\n" +
                "};\n" +
                "</script></body></html>";
        }
    }
}
