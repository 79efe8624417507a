/*
 * These tests check two Config helpers. ParseInternetRates takes a rate and the full rate list and
 * returns the prices of three related rates. CanRequestAppReview reports through a callback
 * whether to prompt for a review, and keeps the month of the next allowed prompt in SecureStorage
 * under "appReview".
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SolraFen.Shared;
using SolraFen.ViewModels.API.Engage;
using Xamarin.Essentials;
using Xunit;

namespace SolraFen.Tests
{
    public class ParseInternetRatesTests
    {
        static RateGroups_GetInternetRates_Data_1 Rate(string id, string price) =>
            new RateGroups_GetInternetRates_Data_1 { Id = id, Attributes = { Price = price } };

        static readonly List<RateGroups_GetInternetRates_Data_1> all = new List<RateGroups_GetInternetRates_Data_1>
        {
            Rate("163", "80.00"), Rate("525", "90.00"), Rate("166n", "100.00"),
            Rate("161W_B-", "50.00"), Rate("161W_BB", "55.00")
        };

        [Fact]
        public void PairsTheSiblingRatesCaseInsensitively()
        {
            // Rate "163" yields its own 80.00 followed by the prices of "525" and "166n".
            var parsed = Config.ParseInternetRates(all[0], all);

            Assert.Equal(("80.00", "90.00", "100.00"), (parsed.WithBasicPlus, parsed.WithBroadcastBasic, parsed.WithoutSubscription));
        }

        [Fact]
        public void MissingSiblingLeavesItsPriceNull()
        {
            // The lowercase "161w_b-" still finds "161W_B-" and "161W_BB" in the list; its third
            // related rate is not listed, so that price stays null.
            var parsed = Config.ParseInternetRates(Rate("161w_b-", "50.00"), all);

            Assert.Equal(("50.00", "55.00", null), (parsed.WithBasicPlus, parsed.WithBroadcastBasic, parsed.WithoutSubscription));
        }

        [Fact]
        public void UnlistedIdOrNullDataGivesNoPrices()
        {
            foreach (var parsed in new[] { Config.ParseInternetRates(Rate("999", "1.00"), all), Config.ParseInternetRates(null, null) })
            {
                // The ?? chain is null only when all three prices are null.
                Assert.Null(parsed.WithBasicPlus ?? parsed.WithBroadcastBasic ?? parsed.WithoutSubscription);
            }
        }
    }

    public class AppReviewTests
    {
        /// <summary>
        /// answer.Value throws if the callback was never called, so a missing callback fails the
        /// test.
        /// </summary>
        static async Task<bool> Ask()
        {
            bool? answer = null;
            await Config.CanRequestAppReview(a => answer = a);
            return answer.Value;
        }

        [Fact]
        public async Task PromptIsAllowedOnceThenPushedFourMonthsAhead()
        {
            Config.FirstLaunch = false;
            // Clearing the key removes what earlier runs stored in the data folder.
            SecureStorage.Remove("appReview");

            Assert.True(await Ask());
            // The next allowed month is stored four months ahead as "M/yyyy", without a leading
            // zero.
            Assert.Equal(DateTime.Now.Date.AddMonths(4).ToString("M/yyyy"), await SecureStorage.GetAsync("appReview"));
            Assert.False(await Ask());

            Config.FirstLaunch = true;
            await SecureStorage.SetAsync("appReview", "1/2000");
            // On a first launch there is no prompt, even though the stored month is long past.
            Assert.False(await Ask());

            Config.FirstLaunch = false;
            // A malformed month or year gives no prompt.
            foreach (var bad in new[] { "13/2024", "/2024", "x/y" })
            {
                await SecureStorage.SetAsync("appReview", bad);
                Assert.False(await Ask());
            }
        }
    }
}
