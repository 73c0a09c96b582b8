/*
 * Exposes a COM-visible front end to a remote fare service. Each public operation checks
 * DebugFail, builds its request from the arguments, points the shared ServiceClient at the current
 * Url, credentials and proxy through CreateClient, then runs the request through Retry. Retry
 * repeats a request only when it throws an HttpStatusCodeException with a 5xx status, sleeping
 * RetryWaitTime between tries. A response that carries its own ErrorCode and ErrorMessage is
 * passed back as a normal result and is not retried. Every public operation catches exceptions and
 * returns them as a result object whose Code comes from an Errors entry and whose Message adds the
 * exception text.
 */
using ACT.Utilities;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace VelveVik
{
    [System.Runtime.InteropServices.Guid("9DF152C9-8EBE-497F-BC2D-EEC8EB784E84")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(
      System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IFareBridge))]
    public class FareBridge : IFareBridge
    {
        /// <summary>
        /// Created by the first operation that calls CreateClient and reused by all later ones;
        /// each call refreshes its URL, credentials and proxy instead of building a new client.
        /// </summary>
        private ServiceClient _client;

        /// <summary>
        /// Debug用強制error
        /// </summary>
        public bool DebugFail { get; set; }

        /// <summary>
        /// ユーザーID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// パスワード
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// エンドポイント
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Proxyユーザー名
        /// </summary>
        public string ProxyId { get; set; }

        /// <summary>
        /// ProxyPassword
        /// </summary>
        public string ProxyPassword { get; set; }

        /// <summary>
        /// Proxyホスト名
        /// </summary>
        public string ProxyHost { get; set; }

        /// <summary>
        /// Proxyポート番号
        /// </summary>
        public int ProxyPort { get; set; }

        /// <summary>
        /// プロキシタイプ
        /// </summary>
        public int ProxyType { get; set; } = (int)VelveVik.ProxyType.UseSystem;

        /// <summary>
        /// リトライ回数（defaultは3）
        /// </summary>
        public int MaxRetryNum
        {
            get { return maxRetryNum_; }
            // Negative values are clamped, so -2 becomes 0, which Retry runs as a single attempt
            // with no waiting.
            set { maxRetryNum_ = Math.Max(0, value); }
        }
        /// <summary>
        /// The default of 3 allows up to four calls in total: the first attempt plus three retries.
        /// </summary>
        private int maxRetryNum_ = 3;

        /// <summary>
        /// リトライ間隔（defaultは5000）
        /// </summary>
        public int RetryWaitTime
        {
            get { return retryWaitTime_; }
            // Milliseconds handed straight to Thread.Sleep; negative input becomes 0, which makes
            // retries run back to back.
            set { retryWaitTime_ = Math.Max(0, value); }
        }
        /// <summary>
        /// Default 5000 ms; with the default three retries, a request that keeps failing with 5xx
        /// spends about 15 seconds asleep before its final error.
        /// </summary>
        public int retryWaitTime_ = 5000;

        /// <summary>
        /// Feeds only the random failure codes returned while DebugFail is set.
        /// </summary>
        private readonly Random _random = new Random();

        /// <summary>
        /// Sets up logging before any operation can run, placing log output under the current
        /// user's local application data folder, in a vendor folder with a FareBridge subfolder.
        /// </summary>
        public FareBridge()
        {
            string area = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            area = System.IO.Path.Combine(area , "Sample Vendor Ltd");
            area = System.IO.Path.Combine(area, "FareBridge");
            Logger.Initialize("FareBridge",area , false);
        }

        /// <summary>
        /// ユーザー情報を取得します
        /// </summary>
        public GetUserInformationResult GetUserInformation()
        {
            // With DebugFail set, the call returns a failure without creating a client or
            // contacting the service; Next(1000) gives a code from 0 to 999, so the code changes
            // from call to call.
            if (DebugFail)
            {
                Logger.Write(LogEntryType.Error, 0, Errors.ForceFailed.Message);
                return new GetUserInformationResult { Code = _random.Next(1000), Message = Errors.ForceFailed.Message };
            }

            // Client creation sits inside the try, so failures while setting up the client also
            // come back as a result instead of escaping to the COM caller.
            try
            {
                // ユーザーID、パスワードを指定
                CreateClient(UserId, Password);

                // The lambda's value is returned as is; a service-side error reported through
                // ErrorCode is a normal return, and only a thrown 5xx HttpStatusCodeException
                // makes Retry call again.
                return Retry(() =>
                {
                    // Each attempt sends a fresh request, so after a retry every field comes from
                    // the one response that finally succeeded.
                    var res = _client.ExecuteGetUserInformation();
                    return new GetUserInformationResult
                    {
                        Code = res.ErrorCode,
                        Message = res.ErrorMessage,
                        Name = res.Name,
                        ExpiryDate = res.ExpiryDate,
                        MaxToken = res.MaxToken,
                        MaxCalcCount = res.MaxCalcCount,
                        CalcCount = res.CalcCount,
                        MaxCalcRecord = res.MaxCalcRecord,
                        MaxTariff = res.MaxTariff,
                        MaxDistance = res.MaxDistance,
                        MaxProfile = res.MaxProfile,
                    };                    
                });
            }
            catch (Commands.HttpStatusCodeException ex)
            {
                // Reached when the status is outside 500 to 599 or the retries ran out; when it
                // comes from Retry it has already been logged there, so here it is only formatted,
                // e.g. a 404 gives the HttpStatusCodeError text followed by (ステータスコード:404).
                return new GetUserInformationResult
                {
                    Code = Errors.HttpStatusCodeError.Code,
                    Message = Errors.HttpStatusCodeError.Message + $"(ステータスコード:{ex.StatusCode})"
                };
            }
            catch (AggregateException aex)
            {
                // Must be caught ahead of the general handler because AggregateException derives
                // from Exception; its inner exceptions hold the useful detail.
                Logger.Write(LogEntryType.Error, 0, aex.ToString());
                // The message is built line by line: the operation's error text, a [詳細] header,
                // then each inner exception and its chain of causes.
                var sb = new StringBuilder();
                sb.AppendLine(Errors.GetUserInformationException.Message);
                sb.AppendLine("[詳細]");
                // Example: two inner exceptions, the first wrapping one more cause, give five
                // lines: the error text, [詳細], then three exception messages.
                foreach (var ex in aex.InnerExceptions)
                {
                    AppendExMessage(ex, sb);
                }

                return new GetUserInformationResult { Code = Errors.GetUserInformationException.Code, Message = sb.ToString() };
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 0, ex.ToString());
                // Unlike the AggregateException branch, only the top exception's Message follows
                // the CRLF; inner causes appear only in the log entry written just above.
                return new GetUserInformationResult { Code = Errors.GetUserInformationException.Code, Message = Errors.GetUserInformationException.Message + "\r\n" + ex.Message };
            }
        }

        /// <summary>
        /// トークンを取得します
        /// </summary>
        public GetTokenResult GetToken()
        {
            // Same forced-failure shortcut as GetUserInformation: no token is requested, and Token
            // is left unset on the result.
            if (DebugFail)
            {
                Logger.Write(LogEntryType.Error, 0, Errors.ForceFailed.Message);
                return new GetTokenResult { Code = _random.Next(1000), Message = Errors.ForceFailed.Message };
            }

            try
            {
                // ユーザID、パスワードを指定してtokenを取得する
                CreateClient(UserId, Password);

                return Retry(() =>
                {
                    var res = _client.ExecuteGetToken();
                    // Token, Code and Message all come from the same response, so a token is never
                    // paired with another attempt's error text.
                    return new GetTokenResult { Token = res.Token, Code = res.ErrorCode, Message = res.ErrorMessage };
                });
            }
            catch (Commands.HttpStatusCodeException ex)
            {
                return new GetTokenResult
                {
                    Code = Errors.HttpStatusCodeError.Code,
                    Message = Errors.HttpStatusCodeError.Message + $"(ステータスコード:{ex.StatusCode})"
                };
            }
            catch (AggregateException aex)
            {
                Logger.Write(LogEntryType.Error, 0, aex.ToString());
                var sb = new StringBuilder();
                sb.AppendLine(Errors.GetTokenException.Message);
                sb.AppendLine("[詳細]");
                foreach (var ex in aex.InnerExceptions)
                {
                    AppendExMessage(ex, sb);
                }

                // Code is always the GetTokenException entry, whichever inner exception failed;
                // the individual causes show up only in the message text.
                return new GetTokenResult { Code = Errors.GetTokenException.Code, Message = sb.ToString() };
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 0, ex.ToString());
                return new GetTokenResult { Code = Errors.GetTokenException.Code, Message = Errors.GetTokenException.Message + "\r\n" + ex.Message };
            }
        }

        /// <summary>
        /// トークンの寿命を取得します
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public IsAliveResult IsAlive(string token)
        {
            if (DebugFail)
            {
                Logger.Write(LogEntryType.Error, 0, Errors.ForceFailed.Message);
                return new IsAliveResult { Code = _random.Next(1000), Message = Errors.ForceFailed.Message };
            }

            try
            {
                // The parameter is built once, outside Retry, so every attempt checks the same
                // token.
                var param = new Commands.Auth.IsAliveParam { Token = token };

                // ユーザーID、パスワードを指定
                CreateClient(UserId, Password);

                return Retry(() =>
                {
                    // 生存確認
                    var res = _client.ExecuteIsAlive(param);
                    // The service's IsAvailable flag becomes IsAlive; every error path builds an
                    // IsAliveResult without setting it, so IsAlive stays false there.
                    return new IsAliveResult { IsAlive = res.IsAvailable, Code = res.ErrorCode, Message = res.ErrorMessage };
                });
            }
            catch (Commands.HttpStatusCodeException ex)
            {
                return new IsAliveResult
                {
                    Code = Errors.HttpStatusCodeError.Code,
                    Message = Errors.HttpStatusCodeError.Message + $"(ステータスコード:{ex.StatusCode})"
                };
            }
            catch (AggregateException aex)
            {
                Logger.Write(LogEntryType.Error, 0, aex.ToString());
                var sb = new StringBuilder();
                sb.AppendLine(Errors.IsAliveException.Message);
                sb.AppendLine("[詳細]");
                foreach (var ex in aex.InnerExceptions)
                {
                    AppendExMessage(ex, sb);
                }

                return new IsAliveResult { Code = Errors.IsAliveException.Code, Message = sb.ToString() };
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 0, ex.ToString());
                return new IsAliveResult { Code = Errors.IsAliveException.Code, Message = Errors.IsAliveException.Message + "\r\n" + ex.Message };
            }
        }

        /// <summary>
        /// 指定したトークンを削除します
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public DeleteTokenResult DeleteToken(string token)
        {
            // On the forced-failure path no delete request is sent, even though a failure code
            // comes back.
            if (DebugFail)
            {
                Logger.Write(LogEntryType.Error, 0, Errors.ForceFailed.Message);
                return new DeleteTokenResult { Code = _random.Next(1000), Message = Errors.ForceFailed.Message };
            }

            try
            {
                // Built before CreateClient and reused unchanged by every retry of the delete.
                var param = new Commands.Auth.DeleteTokenParam { Token = token };

                // ユーザーID、パスワードを指定
                CreateClient(UserId, Password);

                return Retry(() =>
                {
                    // 削除
                    var res = _client.ExecuteDeleteToken(param);
                    // A delete returns nothing besides Code and Message.
                    return new DeleteTokenResult { Code = res.ErrorCode, Message = res.ErrorMessage };
                });
            }
            catch (Commands.HttpStatusCodeException ex)
            {
                return new DeleteTokenResult
                {
                    Code = Errors.HttpStatusCodeError.Code,
                    Message = Errors.HttpStatusCodeError.Message + $"(ステータスコード:{ex.StatusCode})"
                };
            }
            catch (AggregateException aex)
            {
                Logger.Write(LogEntryType.Error, 0, aex.ToString());
                var sb = new StringBuilder();
                sb.AppendLine(Errors.DeleteTokenException.Message);
                sb.AppendLine("[詳細]");
                foreach (var ex in aex.InnerExceptions)
                {
                    AppendExMessage(ex, sb);
                }

                return new DeleteTokenResult { Code = Errors.DeleteTokenException.Code, Message = sb.ToString() };
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 0, ex.ToString());
                return new DeleteTokenResult { Code = Errors.DeleteTokenException.Code, Message = Errors.DeleteTokenException.Message + "\r\n" + ex.Message };
            }

        }

        /// <summary>
        /// 運賃表を登録します
        /// </summary>
        /// <param name="token"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public AddFareResult AddFare(string token, string path)
        {
            if (DebugFail)
            {
                Logger.Write(LogEntryType.Error, 0, Errors.ForceFailed.Message);
                return new AddFareResult { Code = _random.Next(1000), Message = Errors.ForceFailed.Message };
            }

            try
            {
                // 添付するファイルをバイト配列として取得する
                // The whole file is read before any network call, so a missing or locked file ends
                // up in the general catch block and no request is sent.
                byte[] bytes = System.IO.File.ReadAllBytes(path);
                // Token and file bytes are fixed before Retry, so every attempt uploads identical
                // content without touching the file again.
                var param = new Commands.AddFareParam { Token = token, File = bytes };

                // ユーザーID、パスワードを指定
                CreateClient(UserId, Password);

                return Retry(() =>
                {
                    var res = _client.ExecuteAddFare(param);
                    return new AddFareResult { Code = res.ErrorCode, Message = res.ErrorMessage };
                });
            }
            catch (Commands.HttpStatusCodeException ex)
            {
                return new AddFareResult
                {
                    Code = Errors.HttpStatusCodeError.Code,
                    Message = Errors.HttpStatusCodeError.Message + $"(ステータスコード:{ex.StatusCode})"
                };
            }
            catch (AggregateException aex)
            {
                Logger.Write(LogEntryType.Error, 0, aex.ToString());
                var sb = new StringBuilder();
                sb.AppendLine(Errors.AddFareException.Message);
                sb.AppendLine("[詳細]");
                foreach (var ex in aex.InnerExceptions)
                {
                    AppendExMessage(ex, sb);
                }

                return new AddFareResult { Code = Errors.AddFareException.Code, Message = sb.ToString() };
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 0, ex.ToString());
                return new AddFareResult { Code = Errors.AddFareException.Code, Message = Errors.AddFareException.Message + "\r\n" + ex.Message };
            }
        }

        /// <summary>
        /// 距離表を登録します
        /// </summary>
        /// <param name="token"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public AddDistanceResult AddDistance(string token, string path)
        {
            if (DebugFail)
            {
                Logger.Write(LogEntryType.Error, 0, Errors.ForceFailed.Message);
                return new AddDistanceResult { Code = _random.Next(1000), Message = Errors.ForceFailed.Message };
            }

            try
            {
                // 添付するファイルをバイト配列として取得する
                byte[] bytes = System.IO.File.ReadAllBytes(path);
                // The whole file is held in memory in param for the entire call, including any
                // retry waits, and is sent in one request.
                var param = new Commands.Distance.AddDistanceParam { Token = token, File = bytes };

                // ユーザーID、パスワードを指定
                CreateClient(UserId, Password);

                return Retry(() =>
                {
                    var res = _client.ExecuteAddDistance(param);
                    return new AddDistanceResult { Code = res.ErrorCode, Message = res.ErrorMessage };
                });
            }
            catch (Commands.HttpStatusCodeException ex)
            {
                return new AddDistanceResult
                {
                    Code = Errors.HttpStatusCodeError.Code,
                    Message = Errors.HttpStatusCodeError.Message + $"(ステータスコード:{ex.StatusCode})"
                };
            }
            catch (AggregateException aex)
            {
                Logger.Write(LogEntryType.Error, 0, aex.ToString());
                var sb = new StringBuilder();
                sb.AppendLine(Errors.AddDistanceException.Message);
                sb.AppendLine("[詳細]");
                foreach (var ex in aex.InnerExceptions)
                {
                    AppendExMessage(ex, sb);
                }

                return new AddDistanceResult { Code = Errors.AddDistanceException.Code, Message = sb.ToString() };
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 0, ex.ToString());
                return new AddDistanceResult { Code = Errors.AddDistanceException.Code, Message = Errors.AddDistanceException.Message + "\r\n" + ex.Message };
            }
        }

        /// <summary>
        /// 計算プロファイルを登録します
        /// </summary>
        /// <param name="token"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public AddProfileResult AddProfile(string token, string path)
        {
            if (DebugFail)
            {
                Logger.Write(LogEntryType.Error, 0, Errors.ForceFailed.Message);
                return new AddProfileResult { Code = _random.Next(1000), Message = Errors.ForceFailed.Message };
            }

            try
            {
                // 添付するファイルをバイト配列として取得する
                byte[] bytes = System.IO.File.ReadAllBytes(path);
                // Profile uploads have the same token-plus-file shape as fare and distance
                // uploads; they differ only in the parameter type and the execute call.
                var param = new Commands.Profile.AddProfileParam { Token = token, File = bytes };

                // ユーザーID、パスワードを指定
                CreateClient(UserId, Password);

                return Retry(() =>
                {
                    var res = _client.ExecuteAddProfile(param);
                    return new AddProfileResult { Code = res.ErrorCode, Message = res.ErrorMessage };
                });
            }
            catch (Commands.HttpStatusCodeException ex)
            {
                return new AddProfileResult
                {
                    Code = Errors.HttpStatusCodeError.Code,
                    Message = Errors.HttpStatusCodeError.Message + $"(ステータスコード:{ex.StatusCode})"
                };
            }
            catch (AggregateException aex)
            {
                Logger.Write(LogEntryType.Error, 0, aex.ToString());
                var sb = new StringBuilder();
                sb.AppendLine(Errors.AddProfileException.Message);
                sb.AppendLine("[詳細]");
                foreach (var ex in aex.InnerExceptions)
                {
                    AppendExMessage(ex, sb);
                }

                return new AddProfileResult { Code = Errors.AddProfileException.Code, Message = sb.ToString() };
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 0, ex.ToString());
                // A missing or unreadable path ends here, with the I/O exception's message
                // appended to the AddProfileException text.
                return new AddProfileResult { Code = Errors.AddProfileException.Code, Message = Errors.AddProfileException.Message + "\r\n" + ex.Message };
            }
        }

        /// <summary>
        /// 積み合わせ運賃・距離を計算します
        /// </summary>
        /// <param name="token"></param>
        /// <param name="profileId"></param>
        /// <param name="date"></param>
        /// <param name="records"></param>
        /// <returns></returns>
        public CalcResult CalcTsumiawase(string token, string profileId, string date, TsumiawaseRecords records)
        {
            // The forced-failure CalcResult still has empty Fares and Distances lists, because
            // CalcResult creates them itself.
            if (DebugFail)
            {
                Logger.Write(LogEntryType.Error, 0, Errors.ForceFailed.Message);
                return new CalcResult { Code = _random.Next(1000), Message = Errors.ForceFailed.Message };
            }

            try
            {
                // OutputDistances is set only here, so only this calculation copies Distances into
                // the result; the other Calc methods read Fares alone.
                var param = new Commands.Profile.CalcTsumiawaseProfileParam
                {
                    Token = token,
                    ProfileId = profileId,
                    Date = date,
                    OutputDistances = true, Records = new List<object[]>(),
                };
                // Records are read through Count and Get(i); a null records throws inside the try
                // and is reported as CalcTsumiawaseException, while an empty collection sends an
                // empty Records list.
                for (int i = 0; i < records.Count; i++)
                {
                    var r = records.Get(i);
                    // Each record becomes a positional array in the order Key, Weight, Distance,
                    // StartAddressCode, EndAddressCode; the request depends on that order, so
                    // rearranging it changes what the service receives.
                    param.Records.Add(new object[] { r.Key, r.Weight, r.Distance, r.StartAddressCode, r.EndAddressCode });
                }

                // ユーザーID、パスワードを指定
                CreateClient(UserId, Password);

                return Retry(() =>
                {
                    var res = _client.ExecuteCalcTsumiawaseProfile(param);
                    var cr = new CalcResult { Code = res.ErrorCode, Message = res.ErrorMessage };
                    // A null Distances or Fares array just leaves the matching list empty; values
                    // are copied in the order the service returned them.
                    if(res.Distances != null)
                    {
                        foreach(var d in res.Distances)
                        {
                            cr.Distances.Add(d);
                        }
                    }
                    if(res.Fares != null)
                    {
                        foreach(var f in res.Fares)
                        {
                            cr.Fares.Add(f);
                        }
                    }
                    return cr;
                });
            }
            catch (Commands.HttpStatusCodeException ex)
            {
                // The Fares and Distances on this error result are the empty lists CalcResult
                // creates, so callers read zero entries rather than null.
                return new CalcResult
                {
                    Code = Errors.HttpStatusCodeError.Code,
                    Message = Errors.HttpStatusCodeError.Message + $"(ステータスコード:{ex.StatusCode})"
                };
            }
            catch (AggregateException aex)
            {
                Logger.Write(LogEntryType.Error, 0, aex.ToString());
                var sb = new StringBuilder();
                sb.AppendLine(Errors.CalcTsumiawaseException.Message);
                sb.AppendLine("[詳細]");
                foreach (var ex in aex.InnerExceptions)
                {
                    AppendExMessage(ex, sb);
                }

                return new CalcResult { Code = Errors.CalcTsumiawaseException.Code, Message = sb.ToString() };
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 0, ex.ToString());
                return new CalcResult { Code = Errors.CalcTsumiawaseException.Code, Message = Errors.CalcTsumiawaseException.Message + "\r\n" + ex.Message };
            }
        }

        /// <summary>
        /// 宅配便運賃を計算します
        /// </summary>
        /// <param name="token"></param>
        /// <param name="profileId"></param>
        /// <param name="date"></param>
        /// <param name="records"></param>
        /// <returns></returns>
        public CalcResult CalcParcel(string token, string profileId, string date, ParcelRecords records)
        {
            if (DebugFail)
            {
                Logger.Write(LogEntryType.Error, 0, Errors.ForceFailed.Message);
                return new CalcResult { Code = _random.Next(1000), Message = Errors.ForceFailed.Message };
            }

            try
            {
                var param = new Commands.Profile.CalcParcelProfileParam
                {
                    Token = token,
                    ProfileId = profileId,
                    Date = date,
                    Records = new List<object[]>(),
                };
                for (int i = 0; i < records.Count; i++)
                {
                    var r = records.Get(i);
                    // Parcel records carry no Key and no OutputDistances flag; each is sent as
                    // Weight, Size, StartAddressCode, EndAddressCode in that order.
                    param.Records.Add(new object[] { r.Weight, r.Size, r.StartAddressCode, r.EndAddressCode });
                }

                // ユーザーID、パスワードを指定
                CreateClient(UserId, Password);

                return Retry(() =>
                {
                    var res = _client.ExecuteCalcParcelProfile(param);
                    var cr = new CalcResult { Code = res.ErrorCode, Message = res.ErrorMessage };
                    // Only Fares are copied, so Distances stays empty on every parcel result.
                    if (res.Fares != null)
                    {
                        foreach (var f in res.Fares)
                        {
                            cr.Fares.Add(f);
                        }
                    }
                    return cr;
                });
            }
            catch (Commands.HttpStatusCodeException ex)
            {
                return new CalcResult
                {
                    Code = Errors.HttpStatusCodeError.Code,
                    Message = Errors.HttpStatusCodeError.Message + $"(ステータスコード:{ex.StatusCode})"
                };
            }
            catch (AggregateException aex)
            {
                Logger.Write(LogEntryType.Error, 0, aex.ToString());
                var sb = new StringBuilder();
                sb.AppendLine(Errors.CalcParcelException.Message);
                sb.AppendLine("[詳細]");
                foreach (var ex in aex.InnerExceptions)
                {
                    AppendExMessage(ex, sb);
                }

                return new CalcResult { Code = Errors.CalcParcelException.Code, Message = sb.ToString() };
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 0, ex.ToString());
                return new CalcResult { Code = Errors.CalcParcelException.Code, Message = Errors.CalcParcelException.Message + "\r\n" + ex.Message };
            }
        }

        /// <summary>
        /// 距離区間運賃を計算します
        /// </summary>
        /// <param name="token"></param>
        /// <param name="profileId"></param>
        /// <param name="date"></param>
        /// <param name="records"></param>
        /// <returns></returns>
        public CalcResult CalcArea(string token, string profileId, string date, AreaRecords records)
        {
            if (DebugFail)
            {
                Logger.Write(LogEntryType.Error, 0, Errors.ForceFailed.Message);
                return new CalcResult { Code = _random.Next(1000), Message = Errors.ForceFailed.Message };
            }

            try
            {
                var param = new Commands.Profile.CalcAreaProfileParam
                {
                    Token = token,
                    ProfileId = profileId,
                    Date = date,
                    Records = new List<object[]>(),
                };
                for (int i = 0; i < records.Count; i++)
                {
                    var r = records.Get(i);
                    // Area records are sent as Key, Weight, AddressCode, with a single address
                    // code instead of the start and end codes of parcel and tsumiawase records.
                    param.Records.Add(new object[] { r.Key, r.Weight, r.AddressCode });
                }

                // ユーザーID、パスワードを指定
                CreateClient(UserId, Password);

                return Retry(() =>
                {
                    var res = _client.ExecuteCalcAreaProfile(param);
                    var cr = new CalcResult { Code = res.ErrorCode, Message = res.ErrorMessage };
                    if (res.Fares != null)
                    {
                        foreach (var f in res.Fares)
                        {
                            cr.Fares.Add(f);
                        }
                    }
                    // As with parcels, only Fares are filled; Distances stays empty.
                    return cr;
                });
            }
            catch (Commands.HttpStatusCodeException ex)
            {
                return new CalcResult
                {
                    Code = Errors.HttpStatusCodeError.Code,
                    Message = Errors.HttpStatusCodeError.Message + $"(ステータスコード:{ex.StatusCode})"
                };
            }
            catch (AggregateException aex)
            {
                Logger.Write(LogEntryType.Error, 0, aex.ToString());
                var sb = new StringBuilder();
                sb.AppendLine(Errors.CalcAreaException.Message);
                sb.AppendLine("[詳細]");
                foreach (var ex in aex.InnerExceptions)
                {
                    AppendExMessage(ex, sb);
                }

                return new CalcResult { Code = Errors.CalcAreaException.Code, Message = sb.ToString() };
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 0, ex.ToString());
                return new CalcResult { Code = Errors.CalcAreaException.Code, Message = Errors.CalcAreaException.Message + "\r\n" + ex.Message };
            }
        }

        /// <summary>
        /// コード制運賃を計算します
        /// </summary>
        /// <param name="token"></param>
        /// <param name="profileId"></param>
        /// <param name="date"></param>
        /// <param name="records"></param>
        /// <returns></returns>
        public CalcResult CalcCode(string token, string profileId, string date, CodeRecords records)
        {
            if (DebugFail)
            {
                Logger.Write(LogEntryType.Error, 0, Errors.ForceFailed.Message);
                return new CalcResult { Code = _random.Next(1000), Message = Errors.ForceFailed.Message };
            }

            try
            {
                var param = new Commands.Profile.CalcCodeProfileParam
                {
                    Token = token,
                    ProfileId = profileId,
                    Date = date,
                    Records = new List<object[]>(),
                };
                for (int i = 0; i < records.Count; i++)
                {
                    var r = records.Get(i);
                    // Code records are sent as Key, Weight, Code; r.Code is the record's own
                    // field, separate from CalcResult.Code.
                    param.Records.Add(new object[] { r.Key, r.Weight, r.Code });
                }

                // ユーザーID、パスワードを指定
                CreateClient(UserId, Password);

                return Retry(() =>
                {
                    var res = _client.ExecuteCalcCodeProfile(param);
                    // Code and Message come from the service response; Fares is filled below only
                    // when the response has them.
                    var cr = new CalcResult { Code = res.ErrorCode, Message = res.ErrorMessage };
                    if (res.Fares != null)
                    {
                        foreach (var f in res.Fares)
                        {
                            cr.Fares.Add(f);
                        }
                    }
                    return cr;
                });
            }
            catch (Commands.HttpStatusCodeException ex)
            {
                return new CalcResult
                {
                    Code = Errors.HttpStatusCodeError.Code,
                    Message = Errors.HttpStatusCodeError.Message + $"(ステータスコード:{ex.StatusCode})"
                };
            }
            catch (AggregateException aex)
            {
                Logger.Write(LogEntryType.Error, 0, aex.ToString());
                var sb = new StringBuilder();
                sb.AppendLine(Errors.CalcCodeException.Message);
                sb.AppendLine("[詳細]");
                foreach (var ex in aex.InnerExceptions)
                {
                    AppendExMessage(ex, sb);
                }

                return new CalcResult { Code = Errors.CalcCodeException.Code, Message = sb.ToString() };
            }
            catch (Exception ex)
            {
                Logger.Write(LogEntryType.Error, 0, ex.ToString());
                return new CalcResult { Code = Errors.CalcCodeException.Code, Message = Errors.CalcCodeException.Message + "\r\n" + ex.Message };
            }
        }

        /// <summary>
        /// Called at the start of every operation with the current UserId and Password, so changes
        /// to Url, credentials or proxy properties made between calls take effect on the next
        /// request.
        /// </summary>
        private void CreateClient(string userId, string password)
        {
            // Proxy values are copied from the properties at call time; ProxyType is kept as an
            // int for COM callers and cast to the enum here, with UseSystem as its default.
            var proxy = new Proxy
            {
                Type = (VelveVik.ProxyType)ProxyType,
                Host = ProxyHost,
                Port = ProxyPort,
                User = ProxyId,
                Password = ProxyPassword
            };

            // Only the first operation constructs the client; later operations update the same
            // instance in place rather than replacing it.
            if (_client == null)
            {
                _client = new ServiceClient(Url, userId, password, proxy);
            }
            else
            {
                _client.Update(Url, userId, password, proxy);
            }
        }

        /// <summary>
        /// Writes the message of ex and then each InnerException down the chain, one per line,
        /// recursing once per level until InnerException is null; for a nested AggregateException
        /// only its first inner exception is followed, since InnerException returns that one.
        /// </summary>
        private void AppendExMessage(Exception ex, StringBuilder message)
        {
            message.AppendLine(ex.Message);
            if (ex.InnerException != null)
            {
                AppendExMessage(ex.InnerException, message);
            }
        }

        private bool CanRetry(int retryNum, Commands.HttpStatusCodeException ex)
        {
            return retryNum < MaxRetryNum && (ex.StatusCode >= 400 && ex.StatusCode <= 599);
        }

        /// <summary>
        /// Runs func up to MaxRetryNum + 1 times. An HttpStatusCodeException is logged first; if
        /// its status is 500 to 599 and retries remain, the thread sleeps and tries again,
        /// otherwise it is rethrown unchanged to the caller's catch. Other exception types are not
        /// caught here and end the loop on the first failure. With the defaults, a persistent 503
        /// makes four calls and sleeps three times, 15 seconds in all.
        /// </summary>
        private T Retry<T>(Func<T> func)
            where T : new()
        {
            for (int retryNum = 0; retryNum < MaxRetryNum + 1; retryNum++)
            {
                try
                {
                    return func();
                }
                catch (Commands.HttpStatusCodeException ex)
                {
                    Logger.Write(LogEntryType.Error, 0, ex.ToString());
                    // On the last pass retryNum equals MaxRetryNum, so this test fails and the
                    // exception is rethrown; with MaxRetryNum 0 there is one attempt and no sleep.
                    if (retryNum < MaxRetryNum && (ex.StatusCode >= 500 && ex.StatusCode <= 599))
                    {
                        // Blocks the calling thread for the whole wait, with nothing to cut it
                        // short.
                        Thread.Sleep(RetryWaitTime);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            return new T();
        }

    }
}
