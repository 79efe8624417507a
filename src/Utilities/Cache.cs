using System;
using System.Linq;
using MonkeyCache.SQLite;
using SolraFen.Models;

namespace SolraFen.Utilities
{
    /// <summary>
    /// The services' response cache on top of MonkeyCache's Barrel. Each entry keeps its category,
    /// so a write can drop every entry of its area at once.
    /// </summary>
    public class Cache
    {
        internal const double DefaultHours = 1;

        static readonly Lazy<Cache> instance = new Lazy<Cache>(() => new Cache());

        public static Cache Instance => instance.Value;

        class Entry
        {
            public CacheCategoryType Category { get; set; }
            public DateTime Created { get; set; }
            public string Data { get; set; }
        }

        /// <summary>
        /// The entry under key, or default when there is none, it has expired, or it was created
        /// before createdDate.
        /// </summary>
        public T Get<T>(string key, DateTime? createdDate = null)
        {
            var entry = Barrel.Current.IsExpired(key) ? null : Barrel.Current.Get<Entry>(key);

            if (entry == null || (createdDate.HasValue && entry.Created < createdDate.Value))
            {
                return default(T);
            }

            return Json.DeserializeObject<T>(entry.Data);
        }

        public void Save<T>(string key, T data, CacheCategoryType category, DateTime? createdDate = null, double expiredIn = DefaultHours)
        {
            var entry = new Entry { Category = category, Created = createdDate ?? DateTime.UtcNow, Data = Json.SerializeObject(data) };
            Barrel.Current.Add(key, entry, TimeSpan.FromHours(expiredIn));
        }

        public void Remove(string key)
        {
            Barrel.Current.Empty(key);
        }

        public void Remove(CacheCategoryType category)
        {
            var keys = Barrel.Current.GetKeys().Where(k => Barrel.Current.Get<Entry>(k)?.Category == category).ToArray();
            Barrel.Current.Empty(keys);
        }

        public void RemoveAll()
        {
            Barrel.Current.EmptyAll();
        }
    }

    public static class CacheExtensions
    {
        public static void SaveCache<T>(this ApiResponse<T> response, string key, CacheCategoryType category, DateTime? createdDate = null, double hours = Cache.DefaultHours)
        {
            Cache.Instance.Save(key, response, category, createdDate, hours);
        }

        public static void RemoveCache<T>(this ApiResponse<T> response, CacheCategoryType category)
        {
            Cache.Instance.Remove(category);
        }
    }
}
