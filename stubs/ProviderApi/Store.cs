// Stand-in for the provider's web API (stubs/ProviderApi), not the provider's code: each account's
// state, kept in memory and seeded at start from accounts.json beside the assembly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using SolraFen.Models;
using SolraFen.ViewModels.API;
using SolraFen.ViewModels.API.Engage;
using SolraFen.ViewModels.API.Envoy;

namespace SolraFen.ProviderApi
{
    /// <summary>
    /// A user: an account holder or one of its sub-accounts.
    /// </summary>
    public class User
    {
        public string Username { get; set; } = "";
        public string Password { get; set; } = "";
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        public string Email { get; set; } = "";
        public Identity_ParentalControls_Attributes_1 Parental { get; set; } = new Identity_ParentalControls_Attributes_1 { ParentalTv = "none", ParentalMovie = "none", AllowUnrated = "1", AllowNsfw = "0" };
    }

    /// <summary>
    /// An account and everything the services read or change about it. Amounts are "0.00" texts;
    /// Bills are amounts newest first, bill n dated the first of the month n months ago; AutoPay is
    /// the AutoPay method's Id or ""; Usage is gigabytes a month, oldest first (Quota 0: unlimited);
    /// Questions holds question 1, answer 1, question 2, answer 2; PpvOrders maps event to showtime.
    /// </summary>
    public class Account : User
    {
        public string AccountNumber { get; set; } = "";
        public GetAccountInfoResult_1 Info { get; set; } = new GetAccountInfoResult_1();
        public string Balance { get; set; } = "";
        public string Due { get; set; } = "0.00";
        public string PastDue { get; set; } = "0.00";
        public string DueDate { get; set; } = "";
        public List<string> Bills { get; set; } = new List<string>();
        public List<string[]> Charges { get; set; } = new List<string[]>();
        public List<GetPaymentInfoResultRecord_2> Pending { get; set; } = new List<GetPaymentInfoResultRecord_2>();
        public List<Mop> Mops { get; set; } = new List<Mop>();
        public string AutoPay { get; set; } = "";
        public List<GetScheduledPaymentResultRecord_1> Scheduled { get; set; } = new List<GetScheduledPaymentResultRecord_1>();
        public List<PaymentHistoryResultRecord> History { get; set; } = new List<PaymentHistoryResultRecord>();
        public List<GetTransactionsResultRecord_1> Transactions { get; set; } = new List<GetTransactionsResultRecord_1>();
        public List<string> EBill { get; set; } = new List<string>();
        public List<string> PendingEmails { get; set; } = new List<string>();
        public List<Modem> Modems { get; set; } = new List<Modem>();
        public string FSecure { get; set; } = "";
        public bool SecurePlus { get; set; }
        public List<double> Usage { get; set; } = new List<double>();
        public int Quota { get; set; }
        public List<GetEquipmentLocationResultRecord_1> Devices { get; set; } = new List<GetEquipmentLocationResultRecord_1>();
        public string[] Questions { get; set; } = new string[4];
        public List<int> AlertsOn { get; set; } = new List<int>();
        public List<User> Children { get; set; } = new List<User>();
        public List<Box> Boxes { get; set; } = new List<Box>();
        public Dictionary<string, string> PpvOrders { get; set; } = new Dictionary<string, string>();
        public List<Appointment> Appointments { get; set; } = new List<Appointment>();

        public Mop Mop(string id) => Mops.FirstOrDefault(m => m.Id == id);

        public Mop Mop(string kind, string seq) => Mops.FirstOrDefault(m => m.Kind == kind && m.Seq == seq);

        public Modem Modem(string mac) => Modems.FirstOrDefault(m => Store.Mac(m.Mac) == Store.Mac(mac));

        public User Child(string username) => Children.FirstOrDefault(c => Store.Same(c.Username, username));

        public Mop AddMop(string kind, string last4, string exp, string nick)
        {
            var mop = new Mop { Id = (Mops.Select(m => int.Parse(m.Id)).DefaultIfEmpty(0).Max() + 1).ToString(), Kind = kind, Last4 = last4, Exp = exp, Nick = nick };
            mop.Seq = (Mops.Where(m => m.Kind == kind).Select(m => int.Parse(m.Seq)).DefaultIfEmpty(0).Max() + 1).ToString();
            Mops.Add(mop);
            return mop;
        }

        public void Pay(decimal amount, Mop mop, string description, string control)
        {
            var past = Math.Min(Store.Amount(PastDue), amount);
            PastDue = Store.Money(Store.Amount(PastDue) - past);
            Due = Store.Money(Math.Max(0, Store.Amount(Due) - (amount - past)));
            Balance = Store.Money(Store.Amount(Balance) - amount);
            History.Add(Payment(DateTime.Today, amount, mop, description, Store.Bill(0, "").PROCESSNBR, control));
            Transactions.Add(new GetTransactionsResultRecord_1 { DESCRIPTION = description, TRANSACTIONDATE = Store.Date(DateTime.Today), AMOUNT = Store.Money(-amount) });
        }

        public static PaymentHistoryResultRecord Payment(DateTime date, decimal amount, Mop mop, string description, string bill, string control)
        {
            return new PaymentHistoryResultRecord { Amount = Store.Money(amount), Description = description, MOP = mop?.Description ?? "", AdjCode = "PAY", BillProcessNumber = bill, AuditDate = Store.Date(date), TransactionDate = Store.Date(date), ControlNumber = control, Seq = "1" };
        }
    }

    /// <summary>
    /// A saved method of payment. Kind is the MOP code (VI, MC, AX, DI for cards, CK, SV for bank
    /// accounts), Seq its number among methods of that kind, Exp a card's "MMyy".
    /// </summary>
    public class Mop
    {
        public string Id { get; set; } = "";
        public string Kind { get; set; } = "";
        public string Seq { get; set; } = "";
        public string Last4 { get; set; } = "";
        public string Exp { get; set; } = "";
        public string Nick { get; set; } = "";

        public bool IsCard => Exp != "";

        public string Number => (IsCard ? "XXXXXXXXXXXX" : "XXXXX") + Last4;

        public string Description => $"{Nick} ending in {Last4}";

        public string ExpireDate => Store.Expiry(Exp) is DateTime d ? d.AddMonths(1).AddDays(-1).ToString("M/dd/yy", CultureInfo.InvariantCulture) : "";

        public GetMOPResultRecord_1 Record()
        {
            return new GetMOPResultRecord_1 { ID = Id, MOPNUMBER = Number, NICKNAME = Nick, STATUS_1T = "A", MOP_1T = Kind, SEQ_1T = Seq, STATUS_RECUR = "A", MOP_RECUR = Kind, SEQ_RECUR = Seq, EXPIREDATE = ExpireDate };
        }
    }

    /// <summary>
    /// A modem on a plan; a plan with a Msg can't be ordered in the app.
    /// </summary>
    public class Modem
    {
        public string Mac { get; set; } = "";
        public string Docsis { get; set; } = "";
        public string Plan { get; set; } = "";
    }

    public class Plan
    {
        public string Code { get; set; } = "";
        public string Desc { get; set; } = "";
        public string Rate { get; set; } = "";
        public int Unlimited { get; set; }
        public string Msg { get; set; } = "";
    }

    /// <summary>
    /// A voicemail box; Unread holds the Ids of messages not yet played.
    /// </summary>
    public class Box
    {
        public string Id { get; set; } = "";
        public string Phone { get; set; } = "";
        public bool ToEmail { get; set; }
        public bool Keep { get; set; }
        public List<Voicemail_GetMessages_Data_1> Messages { get; set; } = new List<Voicemail_GetMessages_Data_1>();
        public List<string> Unread { get; set; } = new List<string>();
    }

    /// <summary>
    /// A service appointment; Date is "yyyy-MM-dd".
    /// </summary>
    public class Appointment
    {
        public string Id { get; set; } = "";
        public string Problem { get; set; } = "";
        public string Date { get; set; } = "";
        public string Window { get; set; } = "";
        public bool CanCancel { get; set; }
        public bool CanReschedule { get; set; }
        public string QCode { get; set; } = "";
        public string Points { get; set; } = "";
    }

    public class PpvEvent
    {
        public string Id { get; set; } = "";
        public string Title { get; set; } = "";
        public string Description { get; set; } = "";
        public string Image { get; set; } = "";
        public List<PPVIncluded> Shows { get; set; } = new List<PPVIncluded>();
    }

    public class Order
    {
        public string Id { get; set; } = "";
        public string AccountNumber { get; set; } = "";
        public List<string> Products { get; set; } = new List<string>();
        public bool PreCommitted { get; set; }
        public bool Committed { get; set; }
    }

    /// <summary>
    /// The data file (shared catalogs and the accounts) and the tokens and orders. In the file, a
    /// text such as "{d+5:MM/dd/yy}" (days from today) or "{m-1:MMyy}" (months from this month's
    /// first) becomes that date; the format "unix" gives seconds. Refresh tokens are good once.
    /// </summary>
    public class Store
    {
        public List<Plan> Plans { get; set; } = new List<Plan>();
        public Order_Occurance_ProductMeta SecurePlus { get; set; } = new Order_Occurance_ProductMeta();
        public Dictionary<string, string> Documents { get; set; } = new Dictionary<string, string>();
        public List<PaymentCenters_1_Attributes_1> PaymentCenters { get; set; } = new List<PaymentCenters_1_Attributes_1>();
        public List<string> Questions1 { get; set; } = new List<string>();
        public List<string> Questions2 { get; set; } = new List<string>();
        public List<string> TextAlerts { get; set; } = new List<string>();
        public List<string> Windows { get; set; } = new List<string>();
        public Voicemail_GetBoxSettings_Attributes_1 VoicemailSettings { get; set; } = new Voicemail_GetBoxSettings_Attributes_1();
        public List<PpvEvent> Ppv { get; set; } = new List<PpvEvent>();
        public List<Account> Accounts { get; set; } = new List<Account>();

        readonly Dictionary<string, (string User, DateTime Expires)> tokens = new Dictionary<string, (string, DateTime)>();
        readonly Dictionary<string, string> refreshTokens = new Dictionary<string, string>();
        public readonly Dictionary<string, Order> Orders = new Dictionary<string, Order>();
        int counter = 1000;

        public static Store Load(string file)
        {
            var text = Regex.Replace(File.ReadAllText(file), @"\{([dm])([+-]?\d+)(?::([^}]*))?\}", x =>
            {
                var n = int.Parse(x.Groups[2].Value);
                var date = x.Groups[1].Value == "d" ? DateTime.Today.AddDays(n) : FirstOfMonth(n);
                var format = x.Groups[3].Success ? x.Groups[3].Value : "MM/dd/yy";
                return format == "unix" ? new DateTimeOffset(date.AddHours(10)).ToUnixTimeSeconds().ToString() : date.ToString(format, CultureInfo.InvariantCulture);
            });
            var store = JsonConvert.DeserializeObject<Store>(text);
            foreach (var a in store.Accounts)
            {
                a.Info.AccountNumber = a.AccountNumber;
                a.Balance = Money(Amount(a.Due) + Amount(a.PastDue));
                var mops = a.Mops.ToList();
                a.Mops.Clear();
                mops.ForEach(m => a.AddMop(m.Kind, m.Last4, m.Exp, m.Nick));
                for (var n = a.Bills.Count - 1; n > 0; n--)
                {
                    var bill = Bill(n, a.Bills[n]);
                    a.History.Add(Account.Payment(FirstOfMonth(-n).AddDays(14), Amount(bill.AMOUNTDUE), a.Mop(a.AutoPay) ?? a.Mops.FirstOrDefault(), a.AutoPay != "" ? "AutoPay Payment" : "Payment - Thank You", bill.PROCESSNBR, store.Next("C")));
                }
                a.Transactions.AddRange(a.Charges.Select(c => new GetTransactionsResultRecord_1 { DESCRIPTION = c[0], TRANSACTIONDATE = Date(FirstOfMonth(0)), AMOUNT = c[1] }));
            }
            return store;
        }

        public string Next(string prefix) => prefix + ++counter;

        public Account Find(string username) => Accounts.FirstOrDefault(a => Same(a.Username, username));

        public AuthenticationPayload Issue(Account a)
        {
            var payload = new AuthenticationPayload { AccessToken = Guid.NewGuid().ToString("N"), RefreshToken = Guid.NewGuid().ToString("N"), TokenType = "Bearer", ExpiresIn = int.TryParse(Environment.GetEnvironmentVariable("SOLRAFEN_API_TOKEN_SECONDS"), out var seconds) ? seconds : 3600 };
            tokens[payload.AccessToken] = (a.Username, DateTime.UtcNow.AddSeconds(payload.ExpiresIn));
            refreshTokens[payload.RefreshToken] = a.Username;
            return payload;
        }

        public Account Authorize(string token) => tokens.TryGetValue(token ?? "", out var t) && t.Expires > DateTime.UtcNow ? Find(t.User) : null;

        public Account Refresh(string token) => refreshTokens.Remove(token ?? "", out var user) ? Find(user) : null;

        public static GetBillingInfoResultRecord Bill(int n, string amount)
        {
            var first = FirstOfMonth(-n);
            return new GetBillingInfoResultRecord { BILLEDDATE = Date(first), BILLFROM = Date(first), BILLTO = Date(first.AddMonths(1).AddDays(-1)), AMOUNTDUE = amount, PROCESSNBR = first.ToString("yyyyMM", CultureInfo.InvariantCulture) };
        }

        public static DateTime FirstOfMonth(int months) => new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(months);

        public static string Date(DateTime date, string format = "MM/dd/yy") => date.ToString(format, CultureInfo.InvariantCulture);

        public static string Money(decimal value) => value.ToString("0.00", CultureInfo.InvariantCulture);

        public static decimal Amount(string value) => decimal.TryParse((value ?? "").Replace("$", "").Replace(",", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out var d) ? d : 0m;

        public static DateTime? Expiry(string mmyy) => DateTime.TryParseExact(mmyy ?? "", "MMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;

        public static string Digits(string value) => new string((value ?? "").Where(char.IsDigit).ToArray());

        public static string Mac(string value) => (value ?? "").Replace(":", "").Replace("-", "").ToUpperInvariant();

        public static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        public static bool IsEmail(string value) => Regex.IsMatch(value ?? "", @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }
}
