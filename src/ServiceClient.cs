/*
 * Keeps one HttpClient together with the base URL and proxy settings, and runs each service
 * command with them. The constructor and Update both end in SetConnection, which stores the URL
 * and replaces the Basic Authorization default header. The HttpClient itself is rebuilt only when
 * the proxy settings differ. Each Execute method creates a fresh command and hands it the shared
 * client and the current URL, so whatever Update set applies to every later call.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using VelveVik.Commands;
using VelveVik.Commands.Auth;
using VelveVik.Commands.Distance;
using VelveVik.Commands.Profile;

namespace VelveVik
{
    /// <summary>
    /// Holds the one HttpClient that every command runs with. Its requests carry HTTP Basic
    /// credentials from the user id and password, and go through the proxy that Proxy names.
    /// </summary>
    internal class ServiceClient
    {
        /// <summary>
        /// Replaced by Update when the proxy changes; the old client is disposed there first.
        /// </summary>
        private HttpClient client_;
        /// <summary>
        /// Kept so that Update can compare it with the next proxy through IsSameValue.
        /// </summary>
        private Proxy proxy_;
        /// <summary>
        /// Commands append their paths directly to this value, so it needs a trailing slash: a base
        /// ending in "api/" gives "api/fare", while one ending in "api" gives "apifare".
        /// </summary>
        private string url_;

        public ServiceClient(string url, string userId, string password, Proxy proxy)
        {
            // The client must exist before SetConnection runs, because SetConnection writes to its
            // default headers.
            client_ = CreateHttpClient(proxy);
            proxy_ = proxy;
            SetConnection(url, userId, password);
        }

        /// <summary>
        /// Takes the new values; the HttpClient is built anew only when the proxy changed.
        /// </summary>
        public void Update(string url, string userId, string password, Proxy proxy)
        {
            // When the proxy values match, the existing client and its open connections are kept
            // and only the URL and credentials change.
            if (!proxy_.IsSameValue(proxy))
            {
                // The new client starts without an Authorization header; SetConnection below adds
                // it.
                client_.Dispose();
                client_ = CreateHttpClient(proxy);
                proxy_ = proxy;
            }
            SetConnection(url, userId, password);
        }

        private void SetConnection(string url, string userId, string password)
        {
            url_ = url;
            // The user id and password are joined with a colon, UTF-8 encoded and then Base64
            // encoded; user "a" with password "b" gives "a:b", which becomes "YTpi".
            var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{userId}:{password}"));
            // Assigning the default header replaces any earlier credentials, so requests after
            // Update use the new ones.
            client_.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
        }

        private static HttpClient CreateHttpClient(Proxy proxy)
        {
            var handler = new HttpClientHandler();
            // Any ProxyType value not listed falls through and leaves the handler's default proxy
            // settings in place.
            switch (proxy.Type)
            {
                case ProxyType.None:
                    handler.UseProxy = false;
                    break;
                case ProxyType.UseSystem:
                    handler.UseProxy = true;
                    break;
                case ProxyType.Custom:
                    var webProxy = new WebProxy(proxy.Host, proxy.Port);
                    // Credentials are attached only when a proxy user is given; otherwise the
                    // custom proxy is used without authentication.
                    if (!string.IsNullOrEmpty(proxy.User))
                    {
                        webProxy.Credentials = new NetworkCredential(proxy.User, proxy.Password);
                    }
                    handler.UseProxy = true;
                    handler.Proxy = webProxy;
                    break;
            }
            return new HttpClient(handler);
        }

        public GetUserInformationResponse ExecuteGetUserInformation()
        {
            // The command objects shown keep no fields of their own, so creating a new one for
            // each call loses nothing.
            return new GetUserInformationCommand().Execute(client_, url_);
        }

        public GetTokenResponse ExecuteGetToken()
        {
            return new GetTokenCommand().Execute(client_, url_);
        }

        public IsAliveResponse ExecuteIsAlive(IsAliveParam param)
        {
            return new IsAliveCommand().Execute(client_, url_, param);
        }

        public DeleteTokenResponse ExecuteDeleteToken(DeleteTokenParam param)
        {
            return new DeleteTokenCommand().Execute(client_, url_, param);
        }

        public AddFareResponse ExecuteAddFare(AddFareParam param)
        {
            return new AddFareCommand().Execute(client_, url_, param);
        }

        public AddDistanceResponse ExecuteAddDistance(AddDistanceParam param)
        {
            return new AddDistanceCommand().Execute(client_, url_, param);
        }

        public AddProfileResponse ExecuteAddProfile(AddProfileParam param)
        {
            return new AddProfileCommand().Execute(client_, url_, param);
        }

        public CalcTsumiawaseProfileResponse ExecuteCalcTsumiawaseProfile(CalcTsumiawaseProfileParam param)
        {
            return new CalcTsumiawaseProfileCommand().Execute(client_, url_, param);
        }

        public CalcFaresProfileResponse ExecuteCalcParcelProfile(CalcParcelProfileParam param)
        {
            // The parcel, area and code calculations share one response type and differ only in
            // the path their command posts to.
            return new CalcParcelProfileCommand().Execute(client_, url_, param);
        }

        public CalcFaresProfileResponse ExecuteCalcAreaProfile(CalcAreaProfileParam param)
        {
            return new CalcAreaProfileCommand().Execute(client_, url_, param);
        }

        public CalcFaresProfileResponse ExecuteCalcCodeProfile(CalcCodeProfileParam param)
        {
            return new CalcCodeProfileCommand().Execute(client_, url_, param);
        }
    }
}
