/*
 * Boots the app twice on one data folder, calling Phone.Boot directly instead of going through
 * DeviceSession, to show that first-launch state is stored in that folder. The Device collection
 * defined here runs its classes one at a time and never in parallel with other collections,
 * because device boots share process statics and environment variables.
 */
using System;
using System.IO;
using Device;
using Xunit;

namespace SolraFen.Tests
{
    [CollectionDefinition("Device", DisableParallelization = true)]
    public class DeviceCollection
    {
    }

    /// <summary>Start: the app booted on the device stand-in, driven through its text screen.</summary>
    [Collection("Device")]
    public class StartJobTests
    {
        [Fact]
        public void FirstLaunchShowsTheWelcomePagesThenSignInAndLaterLaunchesGoStraightToSignIn()
        {
            var saved = Environment.GetEnvironmentVariable("SOLRAFEN_DATA_DIR");
            var folder = Path.Combine(Path.GetTempPath(), "solrafen-start-" + Guid.NewGuid().ToString("N"));
            try
            {
                // A fresh folder holds no stored state, so the app opens on the welcome pages.
                var first = Phone.Boot(folder);
                Assert.StartsWith("== WelcomeActivity", first.Screen());
                Assert.Contains("BtnContinue  Button  \"Continue\"", first.Run("tap btnGetStarted"));
                Assert.Contains("BtnContinue2  Button", first.Run("tap BtnContinue"));
                Assert.Contains("BtnGetStarted  Button  \"Get Started\"", first.Run("tap BtnContinue2"));
                var signIn = first.Run("tap BtnGetStarted");
                Assert.StartsWith("== LoginActivity", signIn);
                Assert.Contains("loginUsername  EditText  \"\"  hint \"Username\"", signIn);
                first.Quit();

                // The same folder now holds what the first launch stored, so the welcome pages are
                // skipped.
                var second = Phone.Boot(folder);
                Assert.StartsWith("== LoginActivity", second.Screen());
                second.Quit();
            }
            finally
            {
                // Whichever way the test ends, puts SOLRAFEN_DATA_DIR back to the value read
                // before the boots and clears the XDG variables.
                foreach (var name in new[] { "SOLRAFEN_DATA_DIR", "XDG_CONFIG_HOME", "XDG_DATA_HOME" })
                {
                    Environment.SetEnvironmentVariable(name, name == "SOLRAFEN_DATA_DIR" ? saved : null);
                }
            }
        }
    }
}
