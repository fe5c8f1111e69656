// Local stand-in of the escrow REST API, for tests and for trying the panel.
// The state lives in memory: it is loaded from seed.json (next to the binary) on every Build,
// every reply is computed from it and every change is stored in it until the process ends.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace EscrowApi
{
    public static class Server
    {
        private static readonly JsonSerializerOptions JsonOut = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                Args = args,
                ContentRootPath = AppContext.BaseDirectory
            });
            var app = builder.Build();

            var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")))!.AsObject();
            var gate = new object();
            var tokens = new HashSet<string>();
            string adminEmail = (string)seed["admin"]!["email"]!;
            string adminPassword = (string)seed["admin"]!["password"]!;
            string adminId = List("users").First(u => (string?)u!["email"] == adminEmail)!["id"]!.ToString();

            JsonArray List(string key)
            {
                return seed[key]!.AsArray();
            }

            JsonObject? ById(string key, int id)
            {
                return List(key).FirstOrDefault(n => (int)n!["id"]! == id)?.AsObject();
            }

            // The items (a lazy query is fine) are enumerated and copied into the reply under the lock.
            IResult Success(string key, IEnumerable<JsonNode?> items)
            {
                lock (gate)
                {
                    return Json(new JsonObject
                    {
                        ["status"] = "success",
                        [key] = new JsonArray(items.Select(i => i!.DeepClone()).ToArray())
                    });
                }
            }

            IResult OnDispute(string? rawId, Func<JsonObject, IResult> action)
            {
                if (!int.TryParse(rawId, out int id))
                {
                    return Text("Не указан dispute_id", 400);
                }
                lock (gate)
                {
                    var dispute = ById("disputes", id);
                    return dispute == null ? Text("Диспут не найден", 404) : action(dispute);
                }
            }

            IResult SetDeal(JsonObject dispute, string status, string word)
            {
                var deal = ById("deals", (int)dispute["deal_id"]!);
                if (deal == null)
                {
                    return Text("Сделка не найдена", 404);
                }
                deal["status"] = status;
                deal["updated_at"] = Now();
                return Text($"Сделка {deal["id"]} {word}");
            }

            app.Use(async (context, next) =>
            {
                var path = context.Request.Path;
                if (path.StartsWithSegments("/api") && !path.StartsWithSegments("/api/login"))
                {
                    string header = context.Request.Headers.Authorization.ToString();
                    string token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : "";
                    bool known;
                    lock (gate)
                    {
                        known = tokens.Contains(token);
                    }
                    if (!known)
                    {
                        await Error("Требуется авторизация", 401).ExecuteAsync(context);
                        return;
                    }
                }
                await next(context);
            });

            var api = app.MapGroup("/api");

            api.MapPost("/login", async (HttpRequest req) =>
            {
                var form = await Form(req);
                if (form["email"] != adminEmail || form["password"] != adminPassword)
                {
                    return Error("Неверный e-mail или пароль", 401);
                }
                string token = Guid.NewGuid().ToString();
                lock (gate)
                {
                    tokens.Add(token);
                }
                return Json(new JsonObject { ["status"] = "success", ["token"] = token });
            });

            api.MapGet("/users", () => Success("users", List("users")));
            api.MapGet("/deals", () => Success("deals", List("deals")));
            api.MapGet("/depos", () => Success("deposits", List("deposits")));

            api.MapGet("/disputes", (string? status) =>
                Success("disputes", List("disputes").Where(d => (string?)d!["status"] == status)));

            api.MapGet("/purses", (string? user_id) =>
            {
                if (!int.TryParse(user_id, out int id))
                {
                    return Text("Не указан user_id", 400);
                }
                lock (gate)
                {
                    return ById("users", id) == null
                        ? Text("Пользователь не найден", 404)
                        : Success("purses", List("purses").Where(p => (int)p!["user_id"]! == id));
                }
            });

            api.MapPost("/users/status", async (HttpRequest req) =>
            {
                var form = await Form(req);
                if (!int.TryParse(form["user_id"], out int id)
                    || !bool.TryParse(form["is_banned"], out bool banned)
                    || !bool.TryParse(form["ga"], out bool ga))
                {
                    return Text("Неверные параметры", 400);
                }
                lock (gate)
                {
                    var user = ById("users", id);
                    if (user == null)
                    {
                        return Text("Пользователь не найден", 404);
                    }
                    user["is_banned"] = banned;
                    user["ga"] = ga;
                    return Text($"Статус пользователя {id} обновлён");
                }
            });

            api.MapPost("/deals/accept", async (HttpRequest req) =>
                OnDispute((await Form(req))["dispute_id"], d => SetDeal(d, "completed", "завершена")));

            api.MapPost("/deals/cancel", async (HttpRequest req) =>
                OnDispute((await Form(req))["dispute_id"], d => SetDeal(d, "cancelled", "отменена")));

            api.MapPost("/disputes/close", async (HttpRequest req) =>
                OnDispute((await Form(req))["dispute_id"], d =>
                {
                    d["status"] = "closed";
                    d["updated_at"] = Now();
                    return Text($"Диспут {d["id"]} закрыт");
                }));

            api.MapPost("/disputes/join", async (HttpRequest req) =>
                OnDispute((await Form(req))["dispute_id"], d =>
                {
                    d["arbiter_id"] = adminId;
                    d["status"] = "active";
                    d["updated_at"] = Now();
                    return Text($"Вы присоединились к диспуту {d["id"]}");
                }));

            api.MapGet("/disputes/chat", (string? dispute_id) =>
                OnDispute(dispute_id, d =>
                {
                    int id = (int)d["id"]!;
                    var files = List("files").Where(f => (int)f!["dispute_id"]! == id)
                        .Select(f => (JsonNode)new JsonObject { ["url"] = f!["url"]!.DeepClone(), ["name"] = f["name"]!.DeepClone() });
                    return Json(new JsonObject
                    {
                        ["status"] = "success",
                        ["messages"] = new JsonArray(List("messages").Where(m => (int)m!["dispute_id"]! == id).Select(m => m!.DeepClone()).ToArray()),
                        ["files"] = new JsonArray(files.ToArray())
                    });
                }));

            api.MapPost("/disputes/message", async (HttpRequest req) =>
            {
                var form = await Form(req);
                string msg = form["msg"].ToString();
                return OnDispute(form["dispute_id"], d =>
                {
                    if (msg.Trim().Length == 0)
                    {
                        return Text("Пустое сообщение", 400);
                    }
                    var messages = List("messages");
                    var message = new JsonObject
                    {
                        ["id"] = messages.Select(m => (int)m!["id"]!).DefaultIfEmpty(0).Max() + 1,
                        ["dispute_id"] = (int)d["id"]!,
                        ["user_id"] = adminId,
                        ["type"] = "simple",
                        ["created_at"] = Now(),
                        ["msg"] = msg,
                        ["is_service_msg"] = false
                    };
                    messages.Add(message);
                    return Json(new JsonObject { ["status"] = "success", ["message"] = message.DeepClone() });
                });
            });

            return app;
        }

        private static async Task<IFormCollection> Form(HttpRequest req)
        {
            return req.HasFormContentType ? await req.ReadFormAsync() : FormCollection.Empty;
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static IResult Json(JsonObject body, int status = 200)
        {
            return Results.Content(body.ToJsonString(JsonOut), "application/json; charset=utf-8", null, status);
        }

        private static IResult Error(string message, int status)
        {
            return Json(new JsonObject { ["status"] = "error", ["message"] = message }, status);
        }

        private static IResult Text(string text, int status = 200)
        {
            return Results.Text(text, "text/plain; charset=utf-8", null, status);
        }
    }
}
