/*
 * Runs the built FareService as a child process, shared by a test class. The constructor finds the
 * service's output folder from this assembly's own, starts it on a free loopback port and blocks
 * until it answers. Dispose kills the whole process tree.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace VelveVik.Tests;

/// <summary>
/// Starts the built stubs/FareService on a free loopback port, as a user does with --urls, waits
/// until it answers, and stops it at the end.
/// </summary>
public sealed class StandIn : IDisposable
{
    private readonly Process process_;

    public StandIn()
    {
        // This assembly runs from tests/FareBridge.Tests/bin/<configuration>/net10.0/.
        var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var configuration = output.Parent!.Name;
        // Five parents up from net10.0 is the repository root; the service must be built in the
        // same configuration, read from the folder name above net10.0.
        var root = output.Parent.Parent!.Parent!.Parent!.Parent!.FullName;
        var folder = Path.Combine(root, "stubs", "FareService", "bin", configuration, "net10.0");

        Port = FreePort();
        var start = new ProcessStartInfo("dotnet") { WorkingDirectory = folder, RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(folder, "FareService.dll"));
        start.ArgumentList.Add("--urls");
        start.ArgumentList.Add($"http://127.0.0.1:{Port}");
        process_ = Process.Start(start)!;
        process_.OutputDataReceived += (_, _) => { };
        // Draining standard output keeps the child from blocking on a full pipe.
        process_.BeginOutputReadLine();

        using var client = new HttpClient();
        for (var deadline = DateTime.UtcNow.AddSeconds(30); ; Thread.Sleep(200))
        {
            try
            {
                // Any answer counts, even the 401 this call gets without credentials. Failed
                // connections are retried every 200 ms until 30 seconds pass or the process exits;
                // then the exception escapes and the fixture fails.
                client.GetAsync(Url + "information").Wait();
                return;
            }
            catch (AggregateException) when (DateTime.UtcNow < deadline && !process_.HasExited)
            {
            }
        }
    }

    public int Port { get; }

    public string Url => $"http://127.0.0.1:{Port}/";

    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        process_.Kill(true);
        process_.WaitForExit();
    }
}
