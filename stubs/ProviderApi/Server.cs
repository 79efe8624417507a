// Stand-in for the provider's web API (stubs/ProviderApi), not the provider's code: the pipeline
// (bearer tokens, account checks, JSON error bodies), the OAuth calls, and the small areas
// (engage, esign, onlyonesource).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SolraFen.Models;
using SolraFen.ViewModels.API;
using SolraFen.ViewModels.API.Engage;

namespace SolraFen.ProviderApi
{
    /// <summary>
    /// A request as the handlers see it: the signed-in account, the JSON body, route and query values.
    /// </summary>
    public class Call
    {
        public HttpContext Http { get; set; }
        public Account Account { get; set; }
        public JObject Body { get; set; }

        public string this[string name] => Http.GetRouteValue(name) as string ?? Http.Request.Query[name].ToString();

        public T Read<T>() => (Body ?? throw Server.Problem(400, "Bad Request", "A JSON body is required.")).ToObject<T>() ?? throw Server.Problem(400, "Bad Request", "A JSON body is required.");
    }

    public class ProblemException : Exception
    {
        public ProblemException(int status, string title, string detail) : base(detail)
        {
            Status = status;
            Title = title;
        }

        public int Status { get; }
        public string Title { get; }
    }

    /// <summary>
    /// Builds the app (Build, for --urls) or starts it in this process on a free loopback port
    /// (Start, for tests). Handlers run under the store's lock and return an IResult or an object
    /// sent as JSON with Newtonsoft, so the app's JsonProperty names apply.
    /// </summary>
    public static class Server
    {
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            var store = Store.Load(Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "accounts.json"));

            app.UseRouting();
            app.Use(async (c, next) =>
            {
                var path = c.Request.Path.Value ?? "";
                if (path != "/oauth2/token" && !path.EndsWith("/recoverPassword"))
                {
                    var header = c.Request.Headers.Authorization.ToString();
                    Account account;
                    lock (store)
                    {
                        account = header.StartsWith("Bearer ") ? store.Authorize(header.Substring(7).Trim()) : null;
                    }
                    if (account == null)
                    {
                        await Error(401, "Unauthorized", "A valid bearer token is required.").ExecuteAsync(c);
                        return;
                    }
                    if (c.GetRouteValue("acct") is string acct && acct != account.AccountNumber)
                    {
                        await Error(403, "Forbidden", "That account is not the signed-in user's.").ExecuteAsync(c);
                        return;
                    }
                    c.Items["account"] = account;
                }
                await next();
            });

            app.On(store, "POST", "/oauth2/token", c =>
            {
                var grant = (string)c.Read<JObject>()["grant_type"];
                if (grant == "password")
                {
                    var account = store.Find((string)c.Body["username"]);
                    if (account == null || account.Password != (string)c.Body["password"])
                    {
                        throw Problem(401, "Invalid credentials", "The username or password is incorrect.");
                    }
                    return store.Issue(account);
                }
                if (grant == "refresh_token")
                {
                    return store.Issue(store.Refresh((string)c.Body["refresh_token"]) ?? throw Problem(401, "Invalid refresh token", "The session has ended. Please sign in again."));
                }
                throw Problem(400, "Unsupported grant", "grant_type must be password or refresh_token.");
            });
            app.On(store, "GET", "/oauth2/userinfo", c => new OAuthUserInfo { Username = c.Account.Username, AccountNumber = c.Account.AccountNumber, Email = c.Account.Email });

            app.On(store, "GET", "/engage/v1/rateGroups/{group}/internetRates", c => new RateGroups_GetInternetRates_1
            {
                Data = store.Plans.Select(p => new RateGroups_GetInternetRates_Data_1 { Id = p.Code.Replace("/", "_").Replace("+", "-"), Attributes = { Title = p.Desc, Price = p.Rate, Unlimited = p.Unlimited } }).ToList()
            });
            app.On(store, "GET", "/engage/v1/paymentCenters", c => new PaymentCenters_1 { Data = store.PaymentCenters.Select(p => new PaymentCenters_1_Data_1 { Attributes = p }).ToList() });
            app.On(store, "GET", "/esign/v1/documents/{key}/versions/latest", c => new Esign_LatestDocument_1
            {
                Data = { Attributes = { Sections = { new Esign_LatestDocument_Section_1 { Body = store.Documents.GetValueOrDefault(c["key"]) ?? throw Problem(404, "Not Found", "No such document.") } } } }
            });
            app.On(store, "POST", "/onlyonesource/v1", c =>
            {
                var input = c.Read<ApiRequest<DownloadBillAsPDFRequest>>().input;
                var a = c.Account;
                Mine(c, input.AccountNumber);
                var n = Enumerable.Range(0, a.Bills.Count).FirstOrDefault(i => Store.Date(Store.FirstOfMonth(-i), "yyyyMMdd") == input.YYYYMMDD, -1);
                if (n < 0)
                {
                    throw Problem(404, "Not Found", "There is no bill of that date.");
                }
                var bill = Store.Bill(n, a.Bills[n]);
                return Results.Bytes(Pdf("Northwind Cable - Statement", $"Account {a.AccountNumber}", $"{a.FirstName} {a.LastName}", $"Billed {bill.BILLEDDATE} for {bill.BILLFROM} - {bill.BILLTO}", $"Amount due: ${bill.AMOUNTDUE}"), "application/pdf");
            });

            WebApi.Map(app, store);
            Envoy.Map(app, store);
            Orders.Map(app, store);
            app.MapFallback(() => Error(404, "Not Found", "No such resource."));
            return app;
        }

        public static async Task<(WebApplication App, string Url)> Start()
        {
            var app = Build(new[] { "--urls", "http://127.0.0.1:0" });
            await app.StartAsync();
            return (app, app.Urls.First());
        }

        public static void On(this WebApplication app, Store store, string verb, string pattern, Func<Call, object> handler)
        {
            app.MapMethods(pattern, new[] { verb }, async (HttpContext c) =>
            {
                var text = await new StreamReader(c.Request.Body).ReadToEndAsync();
                try
                {
                    var call = new Call { Http = c, Account = c.Items["account"] as Account, Body = text.Trim() == "" ? null : JObject.Parse(text) };
                    lock (store)
                    {
                        var result = handler(call);
                        return result as IResult ?? Json(result);
                    }
                }
                catch (ProblemException e)
                {
                    return Error(e.Status, e.Title, e.Message);
                }
                catch (JsonException)
                {
                    return Error(400, "Bad Request", "The request body is not the JSON this call takes.");
                }
            });
        }

        public static IResult Json(object value, int status = 200) => Results.Content(JsonConvert.SerializeObject(value), "application/json", Encoding.UTF8, status);

        public static IResult Error(int status, string title, string detail) => Json(new ApiError { Errors = { new ApiErrorDetails { Status = status.ToString(), Title = title, Detail = detail } } }, status);

        public static ProblemException Problem(int status, string title, string detail) => new ProblemException(status, title, detail);

        public static void Mine(Call c, string accountNumber)
        {
            if (accountNumber != c.Account.AccountNumber)
            {
                throw Problem(403, "Forbidden", "That account is not the signed-in user's.");
            }
        }

        static byte[] Pdf(params string[] lines)
        {
            var text = string.Join("\n", lines.Select((l, n) => $"BT /F1 12 Tf 72 {720 - 20 * n} Td ({l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")}) Tj ET"));
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                $"<< /Length {text.Length} >>\nstream\n{text}\nendstream"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var n = 0; n < objects.Length; n++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{n + 1} 0 obj\n{objects[n]}\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.Append($"{o:D10} 00000 n \n"));
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }
}
