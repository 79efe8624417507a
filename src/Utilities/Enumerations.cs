/*
 * Holds integer-backed enums for cache categories, HTTP authorization header schemes and HTTP
 * verbs.
 */
namespace SolraFen.Utilities
{
    public enum CacheCategoryType
    {
        Undefined = 0,
        Account = 1,
        Billing = 2,
        Equipment = 3,
        Internet = 4,
        PPV = 5,
        Voicemail = 6,
        Login = 7,
        Appointments = 8,
        Order = 9
    }

    public enum HttpHeaderAuthType
    {
        None = 0,
        Basic = 1,
        Bearer = 2
    }

    /// <summary>
    /// Numbering starts at 1, so default(HttpMethod) is 0 and matches no named member.
    /// </summary>
    public enum HttpMethod
    {
        GET = 1,
        POST = 2,
        PUT = 3,
        DELETE = 4,
        PATCH = 5
    }
}
