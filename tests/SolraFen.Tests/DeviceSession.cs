using System;
using System.IO;
using System.Linq;
using Device;
using SolraFen.Droid;
using SolraFen.Shared;
using Xunit;

namespace SolraFen.Tests
{
    /// <summary>Device tests' start: <c>DeviceSession.SignIn("mockuser01", "Northwind-01")</c> boots the app on a fresh device against the in-process API stand-in and returns the Phone at the dashboard.</summary>
    static class DeviceSession
    {
        static readonly Lazy<string> Api = new Lazy<string>(() => ProviderApi.Server.Start().GetAwaiter().GetResult().Url);

        public static Phone Boot(string folder = null)
        {
            Environment.SetEnvironmentVariable("SOLRAFEN_API_URL", Api.Value);
            // A boot is a new process for the app: its statics start over.
            Config.InitiatedAppReview = false;
            MainApplication.DialogActive = false;
            MainApplication.ActiveOrderId = "";
            var fresh = Activator.CreateInstance(typeof(SharedObjects), true);
            foreach (var property in typeof(SharedObjects).GetProperties().Where(p => p.CanWrite))
            {
                property.SetValue(MainApplication.Shared, property.GetValue(fresh));
            }
            return Phone.Boot(folder ?? Path.Combine(Path.GetTempPath(), "solrafen-device-" + Guid.NewGuid().ToString("N")));
        }

        public static Phone SignIn(string username, string password, string folder = null)
        {
            var phone = Boot(folder);
            // The splash hands over after its delay; on a busy machine the first idle may come before.
            for (var i = 0; i < 50 && !phone.Screen().StartsWith("== WelcomeActivity") && !phone.Screen().StartsWith("== LoginActivity"); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            if (phone.Screen().StartsWith("== WelcomeActivity"))
            {
                phone.Run("tap btnLogIn");
            }
            phone.Run("type loginUsername " + username);
            phone.Run("type loginPassword " + password);
            var screen = phone.Run("tap loginLoginButton");
            if (screen.StartsWith("== DialogActivity") && screen.Contains("Enjoying the app?"))
            {
                screen = phone.Run("tap dialog_actions_cancel_button");
            }
            Assert.StartsWith("== DashboardActivity", screen);
            return phone;
        }
    }
}
