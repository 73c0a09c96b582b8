// Stand-in for the fare web service that FareBridge calls (shared/API.md); the real service can't
// be had here. It keeps its state in memory for one run, and its fare, distance and profile file
// formats are its own, not the real service's.
using System.Globalization;
using System.Text;
using System.Text.Json;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var account = app.Configuration.GetSection("Account");

var gate = new object();
var tokens = new HashSet<string>();
var profiles = new HashSet<string>();
var distances = new Dictionary<(string, string), double>();
List<double[]> fares = null;
var calcCount = 0;

// Missing or wrong Basic credentials: 401 on every path.
app.Use(async (context, next) =>
{
    var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes($"{account["UserId"]}:{account["Password"]}"));
    if (context.Request.Headers.Authorization.ToString() != expected)
    {
        context.Response.StatusCode = 401;
        return;
    }
    await next();
});

IResult Answer(object fields = null)
{
    var answer = new Dictionary<string, object> { ["errorCode"] = 0, ["errorMessage"] = "" };
    foreach (var field in fields?.GetType().GetProperties() ?? [])
    {
        answer[field.Name] = field.GetValue(fields);
    }
    return Results.Json(answer);
}

IResult Failure(int code, string message) => Results.Json(new { errorCode = code, errorMessage = message });

bool Issued(HttpRequest request)
{
    lock (gate)
    {
        return tokens.Contains(request.Headers["X-ACT-FARE-Token"].ToString());
    }
}

async Task<string> ReadText(HttpRequest request) => await new StreamReader(request.Body, Encoding.UTF8).ReadToEndAsync();

// Reads the body as UTF-8 lines of comma-separated fields, each line with the given count; null
// when a line does not have it, or the body holds no line.
async Task<List<string[]>> ReadRows(HttpRequest request, int fieldCount)
{
    var text = await ReadText(request);
    var rows = text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).Select(l => l.Split(',').Select(f => f.Trim()).ToArray()).ToList();
    return rows.Count > 0 && rows.All(r => r.Length == fieldCount) ? rows : null;
}

bool TryNumber(string text, out double value) => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

app.MapGet("/information", () =>
{
    lock (gate)
    {
        return Answer(new
        {
            name = account["Name"],
            expiryDate = account["ExpiryDate"],
            maxToken = account.GetValue<int>("MaxToken"),
            maxCalcCount = account.GetValue<int>("MaxCalcCount"),
            calcCount,
            maxCalcRecord = account.GetValue<int>("MaxCalcRecord"),
            maxTariff = account.GetValue<int>("MaxTariff"),
            maxDistance = account.GetValue<int>("MaxDistance"),
            maxProfile = account.GetValue<int>("MaxProfile"),
        });
    }
});

app.MapPost("/token", () =>
{
    var token = Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(16));
    lock (gate)
    {
        tokens.Add(token);
    }
    return Answer(new { token });
});

app.MapGet("/token", (HttpRequest request) => Answer(new { isAvailable = Issued(request) }));

app.MapDelete("/token", (HttpRequest request) =>
{
    lock (gate)
    {
        tokens.Remove(request.Headers["X-ACT-FARE-Token"].ToString());
    }
    return Answer();
});

// Fare table: maxWeight,fare a line; it replaces the table held before.
app.MapPost("/fare", async (HttpRequest request) =>
{
    if (!Issued(request)) return Results.StatusCode(401);
    var rows = await ReadRows(request, 2);
    var table = new List<double[]>();
    foreach (var row in rows ?? [])
    {
        if (!TryNumber(row[0], out var maxWeight) || !TryNumber(row[1], out var fare)) return Results.BadRequest();
        table.Add([maxWeight, fare]);
    }
    if (table.Count == 0) return Results.BadRequest();
    lock (gate)
    {
        fares = table;
    }
    return Answer();
});

// Distance table: startAddressCode,endAddressCode,km a line; it replaces the table.
app.MapPost("/distance", async (HttpRequest request) =>
{
    if (!Issued(request)) return Results.StatusCode(401);
    var rows = await ReadRows(request, 3);
    var table = new Dictionary<(string, string), double>();
    foreach (var row in rows ?? [])
    {
        if (!TryNumber(row[2], out var km)) return Results.BadRequest();
        table[(row[0], row[1])] = km;
    }
    if (table.Count == 0) return Results.BadRequest();
    lock (gate)
    {
        distances = table;
    }
    return Answer();
});

// Profile: the first line is its id; later lines are not read.
app.MapPost("/profile", async (HttpRequest request) =>
{
    if (!Issued(request)) return Results.StatusCode(401);
    var text = await ReadText(request);
    var id = text.Split('\n')[0].Trim();
    if (id.Length == 0) return Results.BadRequest();
    lock (gate)
    {
        profiles.Add(id);
    }
    return Answer();
});

// A calculation: the fare of each record by the weight at the given position of its row.
IResult Calculate(HttpRequest request, CalcBody body, int weightAt, bool withDistances)
{
    if (!Issued(request)) return Results.StatusCode(401);
    lock (gate)
    {
        calcCount++;
        if (!profiles.Contains(body.Id ?? "")) return Failure(1, $"profile '{body.Id}' is not registered");
        if (fares == null) return Failure(2, "no fare table is registered");
        var records = body.Records ?? [];
        var answer = records.Select(r => (fares.FirstOrDefault(f => f[0] >= r[weightAt].GetDouble()) ?? fares[^1])[1]).ToList();
        if (!withDistances) return Answer(new { fares = answer });
        return Answer(new { fares = answer, distances = records.Select(Distance).ToList() });
    }
}

// The record's distance where it is above 0, else the table's km for its codes in either order.
double Distance(JsonElement[] record)
{
    var given = record[2].GetDouble();
    if (given > 0) return given;
    string start = record[3].GetString(), end = record[4].GetString();
    return distances.TryGetValue((start, end), out var km) || distances.TryGetValue((end, start), out km) ? km : 0;
}

app.MapPost("/profile/calc", (HttpRequest request, CalcBody body) => Calculate(request, body, 1, body.OutputDistances));
app.MapPost("/profile/calc/parcel", (HttpRequest request, CalcBody body) => Calculate(request, body, 0, false));
app.MapPost("/profile/calc/area", (HttpRequest request, CalcBody body) => Calculate(request, body, 1, false));
app.MapPost("/profile/calc/code", (HttpRequest request, CalcBody body) => Calculate(request, body, 1, false));

app.Run();

/// <summary>The JSON body of every calculation; records are positional rows.</summary>
record CalcBody(string Id, string Date, bool OutputDistances, List<JsonElement[]> Records);
