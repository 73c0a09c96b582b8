// Does what a COM caller such as an Office macro does: creates FareBridge, sets its connection,
// and calls every public member of IFareBridge in turn, printing what each returns.
// Arguments: base URL, user id, password, fare file, distance file, profile file, profile id.
using VelveVik;

// Any other argument count ends the program with exit code 2 before a FareBridge is created,
// because the arguments are read purely by position and index 6 (the profile id) must exist.
if (args.Length != 7)
{
    Console.Error.WriteLine("usage: Example <url> <userId> <password> <fareFile> <distanceFile> <profileFile> <profileId>");
    return 2;
}

// The first three arguments set the connection; arguments 3 to 5 are file paths read later by
// index.
var bridge = new FareBridge { Url = args[0], UserId = args[1], Password = args[2] };
// Every calculation below uses this one profile id and today's local date, formatted as eight
// digits with no separators.
string profileId = args[6], date = DateTime.Today.ToString("yyyyMMdd");

// TrimEnd removes the trailing space left when values is empty, so Show("AddFare", 0, "OK") prints
// "AddFare: Code=0 Message=OK".
void Show(string call, int code, string message, string values = "") =>
    Console.WriteLine($"{call}: Code={code} Message={message} {values}".TrimEnd());

// Reads the list through Get for each index from 0 to Count-1; an empty list gives an empty
// string, so it prints as "[]".
string List(ResultList list) => string.Join(", ", Enumerable.Range(0, list.Count).Select(list.Get));

void ShowCalc(string call, CalcResult result) =>
    Show(call, result.Code, result.Message, $"Fares=[{List(result.Fares)}] Distances=[{List(result.Distances)}]");

// Called both before and after the calculations, so counters such as CalcCount can be compared
// across the run.
void ShowInformation()
{
    var info = bridge.GetUserInformation();
    Show("GetUserInformation", info.Code, info.Message,
        $"Name={info.Name} ExpiryDate={info.ExpiryDate} MaxToken={info.MaxToken} MaxCalcCount={info.MaxCalcCount} CalcCount={info.CalcCount} " +
        $"MaxCalcRecord={info.MaxCalcRecord} MaxTariff={info.MaxTariff} MaxDistance={info.MaxDistance} MaxProfile={info.MaxProfile}");
}

ShowInformation();
// The program does not stop on a non-zero Code; every later call is given whatever Token holds.
var token = bridge.GetToken();
Show("GetToken", token.Code, token.Message, $"Token={token.Token}");
var alive = bridge.IsAlive(token.Token);
Show("IsAlive", alive.Code, alive.Message, $"IsAlive={alive.IsAlive}");
var fare = bridge.AddFare(token.Token, args[3]);
Show("AddFare", fare.Code, fare.Message);
var distance = bridge.AddDistance(token.Token, args[4]);
Show("AddDistance", distance.Code, distance.Message);
var profile = bridge.AddProfile(token.Token, args[5]);
Show("AddProfile", profile.Code, profile.Message);

// Each record set gets two rows, so each result list printed below can be checked against two
// records.
var tsumiawase = new TsumiawaseRecords();
tsumiawase.Add("T1", 8, 0, "13101", "27100");
tsumiawase.Add("T2", 25, 42.5, "13101", "14100");
ShowCalc("CalcTsumiawase", bridge.CalcTsumiawase(token.Token, profileId, date, tsumiawase));
var parcels = new ParcelRecords();
parcels.Add(3, 60, "13101", "27100");
parcels.Add(40, 120, "13101", "14100");
ShowCalc("CalcParcel", bridge.CalcParcel(token.Token, profileId, date, parcels));
var areas = new AreaRecords();
areas.Add("A1", 12, "27100");
areas.Add("A2", 5, "14100");
ShowCalc("CalcArea", bridge.CalcArea(token.Token, profileId, date, areas));
var codes = new CodeRecords();
// The third argument is stored as the record's Code, not as an address code.
codes.Add("C1", 30, "X1");
codes.Add("C2", 10, "X2");
ShowCalc("CalcCode", bridge.CalcCode(token.Token, profileId, date, codes));

ShowInformation();
// The IsAlive call that follows reuses the deleted token to show what the service now reports for
// it.
var deleted = bridge.DeleteToken(token.Token);
Show("DeleteToken", deleted.Code, deleted.Message);
alive = bridge.IsAlive(token.Token);
Show("IsAlive", alive.Code, alive.Message, $"IsAlive={alive.IsAlive}");
// Returns 0 even when some calls reported a non-zero Code.
return 0;
