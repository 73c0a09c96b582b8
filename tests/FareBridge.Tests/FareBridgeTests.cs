/*
 * Drives each public FareBridge call against the StandIn service the way a COM caller would, then
 * checks the rules those calls rest on: service error codes, bad credentials, unreachable hosts
 * and proxying. xUnit builds a new instance for each test, so every test writes its upload files
 * into its own temporary folder. The service process, with its tokens, tables, profiles and
 * calculation count, is shared by the whole class. Most tests first call Prepared to get a token
 * with a known fare table, distance and profile, then compare answers traced through the service's
 * lookup rules.
 */
namespace VelveVik.Tests;

/// <summary>
/// Each job through FareBridge's public members against the stand-in, as a COM caller calls them,
/// then the rules those jobs rest on.
/// </summary>
public sealed class FareBridgeTests : IClassFixture<StandIn>, IDisposable
{
    /// <summary>
    /// The exact message every call must return when DebugFail is set; it is compared as a whole
    /// string.
    /// </summary>
    private const string ForceFailed = "強制的に通信を失敗させました。";
    private readonly StandIn service_;
    /// <summary>
    /// Made anew for each test instance and deleted with its contents in Dispose.
    /// </summary>
    private readonly string folder_ = Directory.CreateTempSubdirectory().FullName;

    public FareBridgeTests(StandIn service)
    {
        service_ = service;
    }

    public void Dispose() => Directory.Delete(folder_, true);

    /// <summary>
    /// RetryWaitTime 0 keeps any retry from slowing the tests; WrongPassword passes another
    /// password to get a 401.
    /// </summary>
    private FareBridge Bridge(string password = "demo-pass") =>
        new() { Url = service_.Url, UserId = "demo", Password = password, ProxyType = 0, RetryWaitTime = 0 };

    private string Write(string name, string text)
    {
        var path = Path.Combine(folder_, name);
        // Overwrites any file of the same name, so tests can reuse names such as other.csv.
        File.WriteAllText(path, text);
        return path;
    }

    /// <summary>A new token with the fare table 10:800, 20:1200, 30:1500, one distance and profile P1.</summary>
    private string Prepared(FareBridge bridge)
    {
        // The service picks the first fare row whose maxWeight is at or above a record's weight,
        // else the last row. So weights up to 10 cost 800, those above 10 up to 20 cost 1200, and
        // those above 20 cost 1500.
        var token = bridge.GetToken().Token;
        Assert.Equal(0, bridge.AddFare(token, Write("fare.csv", "10,800\n20,1200\n30,1500\n")).Code);
        Assert.Equal(0, bridge.AddDistance(token, Write("distance.csv", "13101,27100,503\n")).Code);
        Assert.Equal(0, bridge.AddProfile(token, Write("profile.txt", "P1\nlater lines are not read\n")).Code);
        return token;
    }

    /// <summary>
    /// Copies a ResultList into an array by index, so a whole answer can be compared with
    /// Assert.Equal.
    /// </summary>
    private static double[] Values(ResultList list) => Enumerable.Range(0, list.Count).Select(list.Get).ToArray();

    private static CodeRecords Codes()
    {
        var records = new CodeRecords();
        // Under the Prepared table, 30 hits the 30 row (1500) and 10 hits the 10 row (800).
        records.Add("C1", 30, "X1");
        records.Add("C2", 10, "X2");
        return records;
    }

    [Fact]
    public void GetUserInformation_ReportsTheAccountAndCountsCalculations()
    {
        var bridge = Bridge();
        var token = Prepared(bridge);
        var before = bridge.GetUserInformation();
        bridge.CalcCode(token, "P1", "20261213", Codes());
        var after = bridge.GetUserInformation();

        Assert.Equal((0, "Demo Transport", "2027-12-31"), (after.Code, after.Name, after.ExpiryDate));
        // The service answers these limits from its Account configuration section and enforces
        // none of them.
        Assert.Equal(new[] { 5, 10000, 1000, 20, 30, 40 },
            new[] { after.MaxToken, after.MaxCalcCount, after.MaxCalcRecord, after.MaxTariff, after.MaxDistance, after.MaxProfile });
        // Only the difference is checked, because the count is shared by every test in the class;
        // a calculation request counts even when it then fails.
        Assert.Equal(before.CalcCount + 1, after.CalcCount);
    }

    [Fact]
    public void GetToken_IssuesANewTokenEachCall()
    {
        var bridge = Bridge();
        var first = bridge.GetToken();
        var second = bridge.GetToken();

        Assert.Equal(0, first.Code);
        Assert.False(string.IsNullOrEmpty(first.Token));
        // Tokens are 16 random bytes in hex, so two different values show that each call issues a
        // new one.
        Assert.NotEqual(first.Token, second.Token);
    }

    [Fact]
    public void IsAlive_IsTrueForAnIssuedTokenOnly()
    {
        var bridge = Bridge();
        var alive = bridge.IsAlive(bridge.GetToken().Token);
        // An unknown token is a normal answer, with code 0 and IsAlive false, not an error.
        var unknown = bridge.IsAlive("never-issued");

        Assert.Equal((0, true), (alive.Code, alive.IsAlive));
        Assert.Equal((0, false), (unknown.Code, unknown.IsAlive));
    }

    [Fact]
    public void DeleteToken_EndsTheToken()
    {
        var bridge = Bridge();
        var token = bridge.GetToken().Token;

        Assert.Equal(0, bridge.DeleteToken(token).Code);
        // The service removes the token from its set, so a check that passed before now answers
        // false.
        Assert.False(bridge.IsAlive(token).IsAlive);
    }

    [Fact]
    public void AddFare_SetsTheFaresOfLaterCalculations()
    {
        var bridge = Bridge();
        var token = Prepared(bridge);

        // The upload replaces the whole table, and with the single row 50:999 both weights, 30 and
        // 10, fall under 50.
        Assert.Equal(0, bridge.AddFare(token, Write("other.csv", "50,999\n")).Code);
        Assert.Equal(new[] { 999.0, 999.0 }, Values(bridge.CalcCode(token, "P1", "20261213", Codes()).Fares));
    }

    [Fact]
    public void AddDistance_SetsTheDistancesOfRecordsWithout()
    {
        var bridge = Bridge();
        var token = Prepared(bridge);
        var records = new TsumiawaseRecords();
        records.Add("T1", 5, 0, "13101", "14100");

        // This replaces the table and drops the 13101-27100 row. The record's distance is 0, so
        // the service misses 13101-14100 and then finds the reversed pair 14100-13101 with 29.
        Assert.Equal(0, bridge.AddDistance(token, Write("other.csv", "14100,13101,29\n")).Code);
        Assert.Equal(new[] { 29.0 }, Values(bridge.CalcTsumiawase(token, "P1", "20261213", records).Distances));
    }

    [Fact]
    public void AddProfile_RegistersTheProfileId()
    {
        var bridge = Bridge();
        var token = Prepared(bridge);

        Assert.Equal(0, bridge.AddProfile(token, Write("q9.txt", "Q9\n")).Code);
        // Profiles go into a set and are never replaced, so Q9 becomes usable beside P1.
        var result = bridge.CalcCode(token, "Q9", "20261213", Codes());
        Assert.Equal((0, 2), (result.Code, result.Fares.Count));
    }

    [Fact]
    public void CalcTsumiawase_AnswersFaresByWeightAndDistances()
    {
        var bridge = Bridge();
        var token = Prepared(bridge);
        var records = new TsumiawaseRecords();
        // T1 weighs 8, so it costs 800, and its distance 0 takes 503 from the 13101-27100 row. T2
        // weighs 25, so the 30 row gives 1500, and its distance 42.5 is above 0, so it comes back
        // as given.
        records.Add("T1", 8, 0, "13101", "27100");
        records.Add("T2", 25, 42.5, "13101", "14100");

        var result = bridge.CalcTsumiawase(token, "P1", "20261213", records);

        Assert.Equal(0, result.Code);
        Assert.Equal(new[] { 800.0, 1500.0 }, Values(result.Fares));
        Assert.Equal(new[] { 503.0, 42.5 }, Values(result.Distances));
    }

    [Fact]
    public void CalcParcel_AnswersFaresByWeight()
    {
        var bridge = Bridge();
        var token = Prepared(bridge);
        var records = new ParcelRecords();
        // Weight 3 falls in the 10 row for 800; 40 is above every row, so the last fare, 1500,
        // applies.
        records.Add(3, 60, "13101", "27100");
        records.Add(40, 5, "13101", "14100");

        var result = bridge.CalcParcel(token, "P1", "20261213", records);

        Assert.Equal(0, result.Code);
        Assert.Equal(new[] { 800.0, 1500.0 }, Values(result.Fares));
    }

    [Fact]
    public void CalcArea_AnswersFaresByWeight()
    {
        var bridge = Bridge();
        var token = Prepared(bridge);
        var records = new AreaRecords();
        // 12 is above 10, so the 20 row gives 1200, and 5 gives 800.
        records.Add("A1", 12, "27100");
        records.Add("A2", 5, "14100");

        var result = bridge.CalcArea(token, "P1", "20261213", records);

        Assert.Equal(0, result.Code);
        Assert.Equal(new[] { 1200.0, 800.0 }, Values(result.Fares));
    }

    [Fact]
    public void CalcCode_AnswersFaresByWeight()
    {
        var bridge = Bridge();
        var token = Prepared(bridge);

        var result = bridge.CalcCode(token, "P1", "20261213", Codes());

        Assert.Equal(0, result.Code);
        Assert.Equal(new[] { 1500.0, 800.0 }, Values(result.Fares));
    }

    [Fact]
    public void DebugFail_FailsEveryCallWithoutTheService()
    {
        // No Url or credentials are set, and every call must still return the fixed message
        // without the service.
        var bridge = new FareBridge { DebugFail = true };

        Assert.All(new[]
        {
            bridge.GetUserInformation().Message, bridge.GetToken().Message, bridge.IsAlive("t").Message,
            bridge.DeleteToken("t").Message, bridge.AddFare("t", "f").Message, bridge.AddDistance("t", "f").Message,
            bridge.AddProfile("t", "f").Message, bridge.CalcTsumiawase("t", "P1", "d", new TsumiawaseRecords()).Message,
            bridge.CalcParcel("t", "P1", "d", new ParcelRecords()).Message, bridge.CalcArea("t", "P1", "d", new AreaRecords()).Message,
            bridge.CalcCode("t", "P1", "d", Codes()).Message,
        }, message => Assert.Equal(ForceFailed, message));
    }

    [Fact]
    public void ServiceErrorCode_ComesBackWithEmptyLists()
    {
        var bridge = Bridge();
        var token = Prepared(bridge);
        var records = new TsumiawaseRecords();
        records.Add("T1", 8, 0, "13101", "27100");

        // The profile was never uploaded, so the service answers code 1 with the id in its
        // message, and both lists must still exist, with Count 0.
        var result = bridge.CalcTsumiawase(token, "never-uploaded", "20261213", records);

        Assert.Equal(1, result.Code);
        Assert.Contains("never-uploaded", result.Message);
        Assert.Equal((0, 0), (result.Fares.Count, result.Distances.Count));
    }

    [Fact]
    public void WrongPassword_ComesBackAsHttpStatusCodeErrorWithTheStatus()
    {
        // The service rejects wrong Basic credentials with 401 before any route runs; the bridge
        // must report 9001 with the status in its message and no token.
        var result = Bridge("wrong").GetToken();

        Assert.Equal(9001, result.Code);
        Assert.Contains("401", result.Message);
        Assert.Null(result.Token);
    }

    [Fact]
    public void UnreachableUrl_ComesBackAsTheCallsOwnErrorAndIsLogged()
    {
        // The port was free a moment ago and nothing is started on it, so no service should answer
        // there.
        var port = StandIn.FreePort();
        var bridge = new FareBridge { Url = $"http://127.0.0.1:{port}/", UserId = "demo", Password = "demo-pass", ProxyType = 0 };

        var result = bridge.GetToken();

        Assert.Equal(9102, result.Code);
        Assert.Contains("[詳細]", result.Message);
        var log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "Sample Vendor Ltd", "FareBridge", "FareBridge.log");
        // FileShare.ReadWrite lets the test read the log even while another handle holds it open
        // for writing.
        using var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
        Assert.Contains($"127.0.0.1:{port}", reader.ReadToEnd());
    }

    [Fact]
    public void CustomProxy_CarriesTheCallToTheProxy()
    {
        var bridge = new FareBridge
        {
            Url = "http://fare.invalid/", UserId = "demo", Password = "demo-pass",
            ProxyType = 2, ProxyHost = "127.0.0.1", ProxyPort = service_.Port,
        };

        var result = bridge.GetUserInformation();

        Assert.Equal((0, "Demo Transport"), (result.Code, result.Name));
    }
}
