namespace SolraFen.Droid.Fragments
{
    /// <summary>
    /// Lets a fragment react when its screen is switched to.
    /// </summary>
    internal interface IFragmentVisible
    {
        /// <summary>
        /// BecameVisible is called when the user switches to the screen
        /// </summary>
        void BecameVisible();
    }
}
