/*
 * Holds process-wide settings and session state as static members: constants, rating and
 * service-code lists, endpoint URLs, mock account data, the signed-in user, an internet-rate
 * formatter and the app-review throttle. The URL getters read the SOLRAFEN_API_URL environment
 * variable on every access and switch to a test host when the signed-in user is qauser01, so
 * setting CurrentUserInfo changes later URL reads. The location and mock lists are built on first
 * read and then reused. CanRequestAppReview reads a month/year record from SecureStorage, and when
 * that month has arrived it stores a record four months ahead through SetAppReviewRecord,
 * reporting the outcome through its callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Newtonsoft.Json;
using Xamarin.Essentials;

using SolraFen.Models;
using SolraFen.ViewModels;
using SolraFen.ViewModels.API.Engage;
using SolraFen.ViewModels.API.OSS;

namespace SolraFen.Shared
{
    public static class Config
    {
        public static string EmptyPhoneNumber = "0000000000";
        public static string TermsAndConditionsUrl = "https://www.provider.example/terms-and-conditions";
        public static string GeneralAPIError = "There was an unexpecte error completing your request. Please try again. If the issue persists, contact Northwind Cable.";

        /// <summary>
        /// Built once when the class initializes, with the running platform's name after "Forms/",
        /// for example "SolraFen/1.0.0 Forms/Android".
        /// </summary>
        public static string UserAgent = $"SolraFen/1.0.0 Forms/{DeviceInfo.Platform}";

        public static List<string> ParentalTVRatings = new List<string> { "None", "TVY", "TVY7", "TVG", "TVPG", "TVPG-D", "TVPG-L", "TVPG-S", "TVPG-V", "TV14", "TV14-D", "TV14-L", "TV14-S", "TV14-V", "TVMA", "TVMA-L", "TVMA-S", "TVMA-V" };
        public static List<string> ParentalMovieRatings = new List<string> { "None", "G", "PG", "PG-13", "R", "NC-17", "NR", "X" };
        public static List<string> UnlimitedServiceCodes = new List<string> { "290NEWUNLTD", "290PRMOPENUL", "290OPENDATA" };
        public static List<string> SpeedOffersServiceCodes = new List<string> { "25PELVITIX", "50PELVITIX", "100PELVITIX", "200PELVITIX" };

        /// <summary>
        /// Null until ServiceLocations is first read, then holds the list that every later read
        /// returns.
        /// </summary>
        static List<ServiceLocationViewModel> _ServiceLocations = null;
        /// <summary>
        /// Starts as null and is what MockUsername returns while CurrentUserInfo is null.
        /// </summary>
        static string _MockUsername = null;
        public static string MockPassword = "YOUR_MOCK_PASSWORD";
        /// <summary>
        /// Starts at 0 and is what MockAccountNumber returns while CurrentUserInfo is null.
        /// </summary>
        static long _MockAccountNumber = 0;
        public static string MockMacAddress = "02:00:00:00:00:01";
        public static string MockCreditCardNumber = "4111111111111111";
        public static string MockExpirationDate = "12/2030";
        public static string MockZipCode = "17356";
        /// <summary>
        /// Verbatim string, so the blank line between the two paragraphs becomes a paragraph break
        /// in the value, made of the source file's own line endings.
        /// </summary>
        public static string lipsum = @"Lorem ipsum dolor sit amet, consectetur adipiscing elit. Etiam eleifend non nulla sit amet rutrum. Etiam malesuada sapien augue, in dignissim diam accumsan non. Phasellus id leo leo. Duis rhoncus vulputate neque, et tincidunt urna ultricies eget. Etiam sodales placerat justo, pharetra interdum turpis rhoncus non. Etiam nec odio eleifend, sollicitudin turpis nec, faucibus massa. Aenean eu mauris porttitor, rutrum dui sed, interdum orci. Phasellus non bibendum eros.

Nulla id turpis mollis, commodo eros sed, pulvinar quam. Suspendisse convallis nulla erat, vel finibus odio consequat vel. Mauris ante dolor, porttitor in arcu et, rutrum dictum purus. Interdum et malesuada fames ac ante ipsum primis in faucibus. Sed feugiat dictum ipsum, sed porttitor lorem maximus et. Nullam ut dolor eget orci euismod venenatis vel non dolor. Aliquam tincidunt enim sit amet tincidunt vehicula. Phasellus justo ligula, cursus ut rhoncus vel, aliquet non ligula. Curabitur luctus ante eu sem pharetra aliquet. Donec faucibus gravida rhoncus.";

        /// <summary>
        /// Both dictionaries stay null until their getters first run, and each getter builds its
        /// dictionary only once.
        /// </summary>
        static Dictionary<string, string> _MockUsernames = null;
        static Dictionary<string, List<string>> _MockAccountTypes = null;

        /// <summary>
        /// Session values shared by the whole process; CurrentUserInfo also decides the URL hosts
        /// and what the mock getters return.
        /// </summary>
        public static AuthenticationPayload CurrentUser { get; set; }
        public static OAuthUserInfo CurrentUserInfo { get; set; }
        public static string CurrentUserZipCode { get; set; }
        public static string CurrentUserRateGroup { get; set; }
        /// <summary>
        /// While true, CanRequestAppReview reports false without writing a new record.
        /// </summary>
        public static bool FirstLaunch { get; set; }
        public static bool InitiatedAppReview { get; set; }

        public static bool VerifyJwt { get; set; }
        public static bool UseCache { get; set; }
        /// <summary>
        /// EnableDiagnostics starts true, while VerifyJwt and UseCache start at the bool default of
        /// false.
        /// </summary>
        public static bool EnableDiagnostics { get; set; } = true;

        public static string OAuthURL
        {
            get
            {
                var url = Environment.GetEnvironmentVariable("SOLRAFEN_API_URL") is string api ? $"{api}/oauth2" : "https://api.provider.example:9444/oauth2";

                // A signed-in user named qauser01, in any letter case, is sent to the test host
                // even when the environment variable is set. A CurrentUserInfo whose Username is
                // null throws here.
                if (string.IsNullOrWhiteSpace(url) || (CurrentUserInfo != null && CurrentUserInfo.Username.Equals("qauser01", StringComparison.OrdinalIgnoreCase)))
                {
                    url = "https://api-test.provider.example:9444/oauth2";
                }

                return url;
            }
        }

        public static string ServiceAPIURL
        {
            get
            {
                // The ?? keeps an empty or blank variable value, and the whitespace test below
                // then swaps it for the test host. Unlike OAuthURL, no path is appended.
                var url = Environment.GetEnvironmentVariable("SOLRAFEN_API_URL") ?? "https://api.provider.example:8343";

                if (string.IsNullOrWhiteSpace(url) || (CurrentUserInfo != null && CurrentUserInfo.Username.Equals("qauser01", StringComparison.OrdinalIgnoreCase)))
                {
                    url = "https://api-test.provider.example:8343";
                }

                return url;
            }
        }

        /// <summary>
        /// Gives the same string as ServiceAPIURL and is worked out again on each read, so it
        /// follows the environment variable and user changes too.
        /// </summary>
        public static string OnlyonesourceURL
        {
            get
            {
                return ServiceAPIURL;
            }
        }

        public static string WebAPIURL
        {
            get
            {
                return $"{ServiceAPIURL}/webapi";
            }
        }

        public static List<ServiceLocationViewModel> ServiceLocations
        {
            get
            {
                // Built only on the first read. Later reads return the same list instance, so
                // entries that callers add or change stay in place for the rest of the process.
                if (_ServiceLocations == null)
                {
                    // Fifteen entries in a fixed order. Address2, Phone3 and Phone4 are set only
                    // on some entries and keep their default value on the rest.
                    _ServiceLocations = new List<ServiceLocationViewModel>
                    {
                        new ServiceLocationViewModel { Area = "Duncannon", Address1 = "100 Main Street", City = "Duncannon", State = "PA", Zip = "17020", HoursMF = "8am - 5pm", HoursSat = "9am - 1pm", Phone1 = "(800) 555-0101", Phone2 = "(555) 555-0102", Phone3 = "(555) 555-0103" },
                        new ServiceLocationViewModel { Area = "Ephrata", Address1 = "200 Main Street", Address2 = "PO Box 100", City = "Ephrata", State = "PA", Zip = "17522", HoursMF = "8am - 5pm", HoursSat = "9am - 1pm", Phone1 = "(800) 555-0104", Phone2 = "(555) 555-0105", Phone3 = "(555) 555-0106" },
                        new ServiceLocationViewModel { Area = "Gilbert", Address1 = "300 Main Street", Address2 = "Suite 100", City = "Gilbert", State = "PA", Zip = "18331", HoursMF = "8am - 5pm", HoursSat = "9am - 1pm", Phone1 = "(800) 555-0107", Phone2 = "(555) 555-0108" },
                        new ServiceLocationViewModel { Area = "Hawley", Address1 = "400 Main Street", City = "Hawley", State = "PA", Zip = "18428", HoursMF = "8am - 5pm", HoursSat = "9am - 1pm", Phone1 = "(800) 555-0109", Phone2 = "(555) 555-0110" },
                        new ServiceLocationViewModel { Area = "Lansford", Address1 = "500 Main Street", City = "Lansford", State = "PA", Zip = "18232", HoursMF = "8am - 5pm", HoursSat = "9am - 1pm", Phone1 = "(800) 555-0111", Phone2 = "(555) 555-0112" },
                        new ServiceLocationViewModel { Area = "Lehighton", Address1 = "600 Main Street", City = "Lehighton", State = "PA", Zip = "18235", HoursMF = "8am - 5pm", HoursSat = "9am - 1pm", Phone1 = "(800) 555-0104", Phone2 = "(555) 555-0113", Phone3 = "(555) 555-0114", Phone4 = "(555) 555-0115"},
                        new ServiceLocationViewModel { Area = "Mansfield", Address1 = "700 Main Street", City = "Mansfield", State = "PA", Zip = "16933", HoursMF = "8am - 5pm", HoursSat = "9am - 1pm", Phone1 = "(800) 555-0116", Phone2 = "(555) 555-0117" },
                        new ServiceLocationViewModel { Area = "Milford", Address1 = "800 Main Street", City = "Milford", State = "PA", Zip = "18337", HoursMF = "8am - 5pm", HoursSat = "9am - 1pm", Phone1 = "(800) 555-0104", Phone2 = "(555) 555-0118" },
                        new ServiceLocationViewModel { Area = "Newberry/York Haven", Address1 = "900 Main Street", City = "York Haven", State = "PA", Zip = "17370", HoursMF = "8am - 5pm", HoursSat = "9am - 1pm", Phone1 = "(800) 555-0101", Phone2 = "(555) 555-0119" },
                        new ServiceLocationViewModel { Area = "Palmerton", Address1 = "1000 Main Street", City = "Palmerton", State = "PA", Zip = "18071", HoursMF = "8am - 6pm", HoursSat = "9am - 1pm", Phone1 = "(555) 555-0120", Phone2 = "(800) 555-0121" },
                        new ServiceLocationViewModel { Area = "Walnutport", Address1 = "1100 Main Street", City = "Walnutport", State = "PA", Zip = "18088", HoursMF = "8am - 6pm", HoursSat = "9am - 1pm", Phone1 = "(888) 555-0122", Phone2 = "(555) 555-0123" },
                        new ServiceLocationViewModel { Area = "Pocono Summit", Address1 = "1200 Main Street", City = "Pocono Summit", State = "PA", Zip = "18346", HoursMF = "8am - 5pm", HoursSat = "9am - 1pm", Phone1 = "(800) 555-0124", Phone2 = "(555) 555-0125" },
                        new ServiceLocationViewModel { Area = "Stroudsburg", Address1 = "1300 Main Street", City = "Stroudsburg", State = "PA", Zip = "18360", HoursMF = "8am - 5pm", HoursSat = "9am - 1pm", Phone1 = "(800) 555-0126", Phone2 = "(555) 555-0127" },
                        new ServiceLocationViewModel { Area = "Tunkhannock", Address1 = "1400 Main Street", Address2 = "PO Box 200", City = "Tunkhannock", State = "PA", Zip = "18657", HoursMF = "8am - 5pm", HoursSat = "9am - 1pm", Phone1 = "(800) 555-0128", Phone2 = "(555) 555-0129" },
                        new ServiceLocationViewModel { Area = "Wellsboro", Address1 = "1500 Main Street", City = "Wellsboro", State = "PA", Zip = "16901", HoursMF = "8am - 5pm", HoursSat = "9am - 1pm", Phone1 = "(800) 555-0104", Phone2 = "(555) 555-0130", Phone3 = "(800) 555-0131"}
                    };
                }

                return _ServiceLocations;
            }
        }

        public static string MockUsername
        {
            get
            {
                // A signed-in user's name takes priority over the stored mock name.
                if (CurrentUserInfo != null)
                {
                    return CurrentUserInfo.Username;
                }

                return _MockUsername;
            }
        }

        public static Dictionary<string, string> MockUsernames
        {
            get
            {
                // Maps each mock user name to its account number as a string, for example
                // mockuser03 to "1000003".
                if (_MockUsernames == null)
                {
                    _MockUsernames = new Dictionary<string, string>
                    {
                        { "mockuser01", "1000001" },
                        { "mockuser02", "1000002" },
                        { "mockuser03", "1000003" },
                        { "mockuser04", "1000004" },
                        { "mockuser05", "1000005" },
                        { "mockuser06", "1000006" },
                        { "mockuser07", "1000007" },
                        { "mockuser08", "1000008" },
                        { "mockuser09", "1000009" },
                        { "mockuser10", "1000010" },
                        { "mockuser11", "1000011" },
                        { "mockuser12", "1000012" },
                        { "mockuser13", "1000013" },
                        { "mockuser14", "1000014" },
                        { "mockuser15", "1000015" },
                        { "mockuser16", "1000016" },
                        { "mockuser17", "1000017" },
                        { "mockuser18", "1000018" },
                        { "mockuser19", "1000019" },
                        { "mockuser20", "1000020" },
                        { "mockuser21", "1000021" }
                    };
                }

                return _MockUsernames;
            }
        }

        public static long MockAccountNumber
        {
            get
            {
                if (CurrentUserInfo != null)
                {
                    // long.Parse turns "1000003" into 1000003. An AccountNumber that is empty or
                    // not numeric throws FormatException, a null one throws ArgumentNullException,
                    // and nothing in this getter catches either.
                    return long.Parse(CurrentUserInfo.AccountNumber);
                }

                return _MockAccountNumber;
            }
        }

        public static Dictionary<string, List<string>> MockAccountTypes
        {
            get
            {
                if (_MockAccountTypes == null)
                {
                    // Groups mock user names by account scenario, and each of the 21 names sits in
                    // exactly one group. Add throws ArgumentException on a repeated scenario name,
                    // so any new key must be distinct.
                    _MockAccountTypes = new Dictionary<string, List<string>>();

                    _MockAccountTypes.Add("Cable/Internet/Phone", new List<string> { "mockuser01", "mockuser02", "mockuser03" });
                    _MockAccountTypes.Add("Cable/Internet", new List<string> { "mockuser04" });
                    _MockAccountTypes.Add("Internet/Phone", new List<string> { "mockuser05", "mockuser06", "mockuser07" });
                    _MockAccountTypes.Add("Cable/Phone", new List<string> { "mockuser08" });
                    _MockAccountTypes.Add("Cable Only", new List<string> { "mockuser09" });
                    _MockAccountTypes.Add("Internet Only", new List<string> { "mockuser10" });
                    _MockAccountTypes.Add("Phone Only", new List<string> { "mockuser11" });
                    _MockAccountTypes.Add("Flash Messages", new List<string> { "mockuser12", "mockuser13" });
                    _MockAccountTypes.Add("Scheduled Payments", new List<string> { "mockuser14", "mockuser15" });
                    _MockAccountTypes.Add("Commercial Accounts", new List<string> { "mockuser16", "mockuser17" });
                    _MockAccountTypes.Add("PPV Events", new List<string> { "mockuser18", "mockuser19", "mockuser20" });
                    _MockAccountTypes.Add("Voicemail", new List<string> { "mockuser21" });
                }

                return _MockAccountTypes;
            }
        }

        /// <summary>
        /// Uses the chosen rate's price as WithBasicPlus and finds two companion rates in allRates
        /// by Id for the other two prices. A null data value, or an Id outside the six handled
        /// cases, returns an empty formatted object with no prices set.
        /// </summary>
        public static RateGroups_GetInternetRates_Data_Formatted_1 ParseInternetRates(RateGroups_GetInternetRates_Data_1 data, List<RateGroups_GetInternetRates_Data_1> allRates)
        {
            RateGroups_GetInternetRates_Data_Formatted_1 parsed = new RateGroups_GetInternetRates_Data_Formatted_1();

            if (data != null)
            {
                // Matching is case-insensitive because ToUpper is applied both to data.Id and to
                // each candidate Id, so "161w_b-" matches the "161W_B-" case. A null Id throws.
                switch (data.Id.ToUpper())
                {
                    case "163":
                        // data.Attributes is read directly here, so a null Attributes throws,
                        // while the companion lookups below use ?. and give null instead.
                        parsed.WithBasicPlus = data.Attributes.Price;
                        // Id 163 follows no suffix pattern, so its companions are named directly
                        // as 525 and 166N. A missing companion, or one with no Attributes, leaves
                        // that price null. An entry in allRates with a null Id throws inside the
                        // lambda.
                        parsed.WithBroadcastBasic = allRates.Where(x => x.Id.ToUpper()== "525").FirstOrDefault()?.Attributes?.Price;
                        parsed.WithoutSubscription = allRates.Where(x => x.Id.ToUpper() == "166N").FirstOrDefault()?.Attributes?.Price;
                        break;

                    // Each W_B- case follows one pattern: replacing the trailing "-" with "B"
                    // gives the broadcast-basic companion, and dropping "W_B-" gives the
                    // no-subscription companion. For example, 164W_B- pairs with 164W_BB and 164.
                    case "161W_B-":

                        parsed.WithBasicPlus = data.Attributes.Price;
                        parsed.WithBroadcastBasic = allRates.Where(x => x.Id.ToUpper() == "161W_BB").FirstOrDefault()?.Attributes?.Price;
                        parsed.WithoutSubscription = allRates.Where(x => x.Id.ToUpper() == "161").FirstOrDefault()?.Attributes?.Price;
                        break;

                    case "162W_B-":

                        parsed.WithBasicPlus = data.Attributes.Price;
                        parsed.WithBroadcastBasic = allRates.Where(x => x.Id.ToUpper() == "162W_BB").FirstOrDefault()?.Attributes?.Price;
                        parsed.WithoutSubscription = allRates.Where(x => x.Id.ToUpper() == "162").FirstOrDefault()?.Attributes?.Price;
                        break;

                    case "164W_B-":

                        parsed.WithBasicPlus = data.Attributes.Price;
                        parsed.WithBroadcastBasic = allRates.Where(x => x.Id.ToUpper() == "164W_BB").FirstOrDefault()?.Attributes?.Price;
                        parsed.WithoutSubscription = allRates.Where(x => x.Id.ToUpper() == "164").FirstOrDefault()?.Attributes?.Price;
                        break;
                    
                    case "165W_B-":

                        parsed.WithBasicPlus = data.Attributes.Price;
                        parsed.WithBroadcastBasic = allRates.Where(x => x.Id.ToUpper() == "165W_BB").FirstOrDefault()?.Attributes?.Price;
                        parsed.WithoutSubscription = allRates.Where(x => x.Id.ToUpper() == "165").FirstOrDefault()?.Attributes?.Price;
                        break;

                    case "167W_B-":

                        parsed.WithBasicPlus = data.Attributes.Price;
                        parsed.WithBroadcastBasic = allRates.Where(x => x.Id.ToUpper() == "167W_BB").FirstOrDefault()?.Attributes?.Price;
                        parsed.WithoutSubscription = allRates.Where(x => x.Id.ToUpper() == "167").FirstOrDefault()?.Attributes?.Price;
                        break;
                }
            }

            // Returned even when nothing matched, so callers always get an object, though its
            // prices may all be unset.
            return parsed;
        }

        public static async Task CanRequestAppReview(Action<bool> callback)
        {
            try
            {
                // The "appReview" entry holds the month, as "M/yyyy", from which the next review
                // prompt is allowed.
                var record = await SecureStorage.GetAsync("appReview");

                if (string.IsNullOrWhiteSpace(record))
                {
                    // With no stored record, January of the current year is assumed. That month
                    // has always begun already, so a first check allows a review unless
                    // FirstLaunch is set.
                    record = $"1/{DateTime.Now.Year}";
                }

                // A record such as "5/2025" splits into "5" and "2025". Any other number of parts
                // leads to callback(false).
                var records = record.Split("/", StringSplitOptions.RemoveEmptyEntries);

                if (records.Length == 2)
                {
                    var currentMonth = 0;
                    var currentYear = 0;
                    var datecheck = new DateTime(DateTime.Now.Year, 1, 1);

                    if (int.TryParse(records[0], out currentMonth) && int.TryParse(records[1], out currentYear))
                    {
                        // A month outside 1 to 12 makes the DateTime constructor throw
                        // ArgumentOutOfRangeException, which the outer catch turns into
                        // callback(false).
                        datecheck = new DateTime(currentYear, currentMonth, 1);

                        // The check is due once today is on or after the first day of the stored
                        // month. A record for the current month is due immediately, while one for
                        // next month is not.
                        if (!FirstLaunch && DateTime.Now.Date >= datecheck)
                        {
                            // The new record is the month four months after today, so a check in
                            // November stores March of the next year. The callback passes on
                            // whether that save worked, so a true result means the record has
                            // already moved forward.
                            await SetAppReviewRecord(DateTime.Now.Date.AddMonths(4).ToString("M/yyyy"), (saved) => callback(saved));
                        }
                        else
                        {
                            callback(false);
                        }
                    }
                    else
                    {
                        callback(false);
                    }
                }
                else
                {
                    callback(false);
                }
            }
            catch
            {
                // Any failure, from SecureStorage or from building the date, is reported as false
                // rather than thrown to the caller.
                callback(false);
            }
        }

        /// <summary>
        /// A null or blank value deletes the record and any other value overwrites it. The callback
        /// gets true once the storage call finishes without throwing and false if it throws.
        /// </summary>
        private static async Task SetAppReviewRecord(string value, Action<bool> callback)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    // After removal, the next CanRequestAppReview falls back to January of the
                    // current year and treats a review as due.
                    SecureStorage.Remove("appReview");
                }
                else
                {
                    await SecureStorage.SetAsync("appReview", value);
                }

                callback(true);
            }
            catch
            {
                callback(false);
            }
        }
    }
}
