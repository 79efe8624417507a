/*
 * Unit tests for Input's validation and formatting helpers and for Crypto's stored username, with
 * no API or device involved. The Crypto test uses the storage folder that TestEnvironment sets up
 * before any test runs.
 */
using System;
using System.Threading.Tasks;
using SolraFen.Utilities;
using Xunit;

namespace SolraFen.Tests
{
    public class InputTests
    {
        [Theory]
        [InlineData("jane.doe@example.com", true)]
        [InlineData("Jane.Doe@Example.com", true)]
        [InlineData("jane.doe@example", false)]
        [InlineData("jane..doe@example.com", false)]
        public void IsValidEmail(string value, bool valid) => Assert.Equal(valid, Input.IsValidEmail(value));

        [Theory]
        [InlineData("(717) 555-0100", true)]
        [InlineData("717.555.0100", true)]
        [InlineData("555-0100", false)]
        public void IsValidPhoneNumber(string value, bool valid) => Assert.Equal(valid, Input.IsValidPhoneNumber(value));

        /// <summary>
        /// Parsing drops the dollar sign and commas, a CR suffix makes the amount negative, and
        /// null or non-numeric text gives 0. Decimal can't be an attribute argument, so the
        /// expected value arrives as a double and is cast.
        /// </summary>
        [Theory]
        [InlineData("$1,234.50", 1234.50)]
        [InlineData("25.00CR", -25.00)]
        [InlineData("abc", 0)]
        [InlineData(null, 0)]
        public void GetSafeUSCurrency(string value, double expected) => Assert.Equal((decimal)expected, Input.GetSafeUSCurrency(value));

        [Fact]
        public void FormatUSCurrencyWithSign()
        {
            Assert.Equal("+$5.00", Input.FormatUSCurrency(5m, true));
            Assert.Equal("-$5.00", Input.FormatUSCurrency(-5m, true));
        }

        [Fact]
        public void MillisecondsShowTwoDigitMinutesPastTenMinutes()
        {
            // 65000 ms is 65 s, shown as 1:05. 601000 ms is 601 s, which is 10 minutes and 1
            // second, shown as 10:01.
            Assert.Equal("1:05", Input.ConvertMillisecondsToMinutesAndSeconds(65000));
            Assert.Equal("10:01", Input.ConvertMillisecondsToMinutesAndSeconds(601000));
        }
    }

    public class CryptoTests
    {
        [Fact]
        public async Task StoredUsernameIsReadBackAndBlankRemovesIt()
        {
            await Crypto.SetUsername("mockuser01", ok => Assert.True(ok));
            string read = null;
            await Crypto.GetUsername(v => read = v);
            Assert.Equal("mockuser01", read);

            // A blank username removes the stored one, and a later read gives an empty string.
            await Crypto.SetUsername(" ", ok => Assert.True(ok));
            await Crypto.GetUsername(v => read = v);
            Assert.Equal("", read);
        }
    }
}
