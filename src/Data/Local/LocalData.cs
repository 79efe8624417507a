namespace SolraFen.Data.Local
{
    /// <summary>
    /// The app's local data lives in the cache (Utilities/Cache) and SecureStorage; Shared/App
    /// imports this namespace, which holds nothing else.
    /// </summary>
    internal static class LocalData
    {
    }
}
