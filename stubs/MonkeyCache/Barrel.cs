// Stand-in for MonkeyCache.SQLite's Barrel (not served by NuGet here): a small working cache of
// JSON entries with real expiry, kept in one file under the app's data folder. Only the members
// the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace MonkeyCache.SQLite
{
    public class Barrel
    {
        class Item
        {
            public string Contents { get; set; }
            public DateTime ExpirationDate { get; set; }
        }

        static Barrel current;
        readonly object gate = new object();
        readonly string file;
        readonly Dictionary<string, Item> items;

        /// <summary>
        /// Names the app's folder under the data folder (SOLRAFEN_DATA_DIR, else the user's local
        /// application data); set it before the first use of Current.
        /// </summary>
        public static string ApplicationId { get; set; } = "";

        public static Barrel Current => current ?? (current = new Barrel());

        Barrel()
        {
            var root = Environment.GetEnvironmentVariable("SOLRAFEN_DATA_DIR");
            if (string.IsNullOrEmpty(root))
            {
                root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            }

            var folder = Path.Combine(root, ApplicationId ?? "");
            Directory.CreateDirectory(folder);
            file = Path.Combine(folder, "Barrel.json");
            items = File.Exists(file)
                ? JsonConvert.DeserializeObject<Dictionary<string, Item>>(File.ReadAllText(file)) ?? new Dictionary<string, Item>()
                : new Dictionary<string, Item>();
        }

        public void Add<T>(string key, T data, TimeSpan expireIn)
        {
            lock (gate)
            {
                items[key] = new Item { Contents = JsonConvert.SerializeObject(data), ExpirationDate = DateTime.UtcNow.Add(expireIn) };
                Persist();
            }
        }

        public T Get<T>(string key)
        {
            lock (gate)
            {
                return items.TryGetValue(key, out var item) ? JsonConvert.DeserializeObject<T>(item.Contents) : default(T);
            }
        }

        /// <summary>
        /// True once the entry's time is up; a missing entry counts as expired.
        /// </summary>
        public bool IsExpired(string key)
        {
            lock (gate)
            {
                return !items.TryGetValue(key, out var item) || DateTime.UtcNow >= item.ExpirationDate;
            }
        }

        /// <summary>
        /// The keys of the entries that have not expired.
        /// </summary>
        public IEnumerable<string> GetKeys()
        {
            lock (gate)
            {
                return items.Where(i => DateTime.UtcNow < i.Value.ExpirationDate).Select(i => i.Key).ToList();
            }
        }

        public void Empty(params string[] key)
        {
            lock (gate)
            {
                foreach (var k in key)
                {
                    items.Remove(k);
                }
                Persist();
            }
        }

        public void EmptyAll()
        {
            lock (gate)
            {
                items.Clear();
                Persist();
            }
        }

        void Persist()
        {
            File.WriteAllText(file, JsonConvert.SerializeObject(items));
        }
    }
}
