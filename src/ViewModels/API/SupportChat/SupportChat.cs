namespace SolraFen.ViewModels.API.SupportChat
{
    /// <summary>
    /// The support chat runs in a web page and has no API types; Droid files import this
    /// namespace, which holds nothing else.
    /// </summary>
    internal static class SupportChat
    {
    }
}
