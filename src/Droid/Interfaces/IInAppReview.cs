/*
 * Declares one parameterless LaunchReview method for a platform implementation.
 */
namespace SolraFen.Droid.Interfaces
{
    public interface IInAppReview
    {
        void LaunchReview();
    }
}
