// Stand-in for Xamarin.Essentials' device side (the served package's net build only throws):
// the device's data folder, SecureStorage kept in a file there, and DeviceInfo. Only the members
// the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        /// <summary>
        /// The device's data folder: SOLRAFEN_DATA_DIR, else the user's local application data.
        /// </summary>
        public static string AppDataDirectory
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("SOLRAFEN_DATA_DIR");
                return string.IsNullOrEmpty(root) ? Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) : root;
            }
        }
    }

    public static class SecureStorage
    {
        static readonly object gate = new object();

        static string StorePath => Path.Combine(FileSystem.AppDataDirectory, "SecureStorage.json");

        static Dictionary<string, string> Load()
        {
            return File.Exists(StorePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(StorePath)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }

        static void Store(Dictionary<string, string> values)
        {
            Directory.CreateDirectory(FileSystem.AppDataDirectory);
            File.WriteAllText(StorePath, JsonConvert.SerializeObject(values));
        }

        /// <summary>
        /// Values are kept unencrypted in a JSON file in the data folder here, unlike
        /// Xamarin.Essentials, which on Android encrypts them with a key from the Android keystore.
        /// </summary>
        public static Task<string> GetAsync(string key)
        {
            lock (gate)
            {
                return Task.FromResult(Load().TryGetValue(key, out var value) ? value : null);
            }
        }

        public static Task SetAsync(string key, string value)
        {
            lock (gate)
            {
                var values = Load();
                values[key] = value;
                Store(values);
            }
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            lock (gate)
            {
                var values = Load();
                var removed = values.Remove(key);
                Store(values);
                return removed;
            }
        }
    }

    public readonly struct DevicePlatform
    {
        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        readonly string name;

        DevicePlatform(string name)
        {
            this.name = name;
        }

        public override string ToString() => name;
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// This is always Android here, unlike Xamarin.Essentials, which reports the platform the
        /// app runs on.
        /// </summary>
        public static DevicePlatform Platform => DevicePlatform.Android;
    }
}

namespace Xamarin.Essentials
{
    /// <summary>The activity hooks Xamarin.Essentials asks for; it needs nothing from them here.</summary>
    public static class Platform
    {
        /// <summary>
        /// Does nothing here, unlike Xamarin.Essentials, which keeps the activity for later calls.
        /// </summary>
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle)
        {
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
        }
    }
}
