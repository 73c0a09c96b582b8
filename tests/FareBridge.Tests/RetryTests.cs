/*
 * Checks the bridge's retries and its file read against a bare HttpListener that answers every
 * request with one fixed status and counts them. Each test calls Answer once to listen on its own
 * free loopback port, runs one bridge call and compares the count. Dispose closes the listener,
 * which stops the answering loop.
 */
using System.Net;

namespace VelveVik.Tests;

/// <summary>
/// Retry and the file read, against a small listener that answers one status and counts requests.
/// </summary>
public sealed class RetryTests : IDisposable
{
    private readonly HttpListener listener_ = new();
    private readonly string url_ = $"http://127.0.0.1:{StandIn.FreePort()}/";
    private int requests_;

    private void Answer(int status)
    {
        listener_.Prefixes.Add(url_);
        listener_.Start();
        Task.Run(async () =>
        {
            while (listener_.IsListening)
            {
                var context = await listener_.GetContextAsync();
                // Uses Interlocked because the loop runs on a pool thread while the test reads the
                // total.
                Interlocked.Increment(ref requests_);
                context.Response.StatusCode = status;
                context.Response.Close();
            }
        });
    }

    public void Dispose() => listener_.Close();

    private FareBridge Bridge() =>
        new() { Url = url_, UserId = "demo", Password = "demo-pass", ProxyType = 0, MaxRetryNum = 2, RetryWaitTime = 0 };

    /// <summary>
    /// With MaxRetryNum 2, a 503 is sent once and retried twice, for 3 requests, while a 404 is
    /// sent only once.
    /// </summary>
    [Theory]
    [InlineData(503, 3)]
    [InlineData(404, 1)]
    public void Retry_RepeatsServerErrorsOnly(int status, int requests)
    {
        Answer(status);

        var result = Bridge().GetToken();

        Assert.Equal(9001, result.Code);
        Assert.Contains(status.ToString(), result.Message);
        Assert.Equal(requests, requests_);
    }

    [Fact]
    public void MissingFile_FailsAddFareWithoutARequest()
    {
        Answer(200);

        var result = Bridge().AddFare("token", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv"));

        Assert.Equal(9201, result.Code);
        // The file check comes before any request, so the listener counts none.
        Assert.Equal(0, requests_);
    }
}
