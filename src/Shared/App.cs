/*
 * Declares a static Initialize method whose body performs no work.
 */
using SolraFen.Services;
using SolraFen.Shared;
using SolraFen.Utilities;
using SolraFen.Data.Local;

namespace SolraFen.Shared
{
    public class App
    {
        public static void Initialize()
        {
        }
    }
}
