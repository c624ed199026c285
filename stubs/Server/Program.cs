// Stand-in for the restaurant's menu server: the waiters and tables it keeps, and the routes the app calls.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Serialization;

string Hash(string password) => Convert.ToHexStringLower(SHA256.HashData(Encoding.ASCII.GetBytes(password)));
var waiters = new[] { new Waiter(1, "Nino", "Beridze", Hash("nino1")), new Waiter(2, "Giorgi", "Kapanadze", Hash("giorgi2")), new Waiter(3, "Ana", "Lomidze", Hash("ana3")) };
var tables = new (string Name, Waiter Waiter)[] { ("1", waiters[0]), ("2", null), ("3", waiters[1]), ("4", null) };

var app = WebApplication.Create(args);
app.MapGet("/IsServiceOn", () => true);
app.MapGet("/Waiters", () => new { Data = waiters });
app.MapGet("/Waiters/{id}/{hash}", (int id, string hash) => new { Data = waiters.FirstOrDefault(w => w.Id == id && w.PasswordHash == hash) });
app.MapGet("/Tables", () => new { Data = tables.Select(t => new { t.Name, IsTaken = t.Waiter != null, t.Waiter }) });
app.Run();

record Waiter(int Id, string Name, string LastName, [property: JsonIgnore] string PasswordHash);
