using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace SolraFen.Tests
{
    /// <summary>
    /// Points the device storage (SecureStorage, cache) at a fresh folder before any test runs.
    /// </summary>
    static class TestEnvironment
    {
        [ModuleInitializer]
        internal static void Init()
        {
            var folder = Path.Combine(Path.GetTempPath(), "solrafen-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("SOLRAFEN_DATA_DIR", folder);
        }
    }
}
