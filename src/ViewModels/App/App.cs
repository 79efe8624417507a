namespace SolraFen.ViewModels.App
{
    /// <summary>
    /// The internet rate and upgrade adapters import this namespace but use none of its types. A
    /// namespace reaches another assembly only through a type in it, so this empty one keeps it.
    /// </summary>
    internal static class AppViewModels
    {
    }
}
