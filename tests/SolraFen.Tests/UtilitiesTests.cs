using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SolraFen.Models;
using SolraFen.Utilities;
using Xunit;

namespace SolraFen.Tests
{
    public class InputTests
    {
        [Theory]
        [InlineData("jane.doe@example.com", true)]
        [InlineData("jane.doe@example", false)]
        [InlineData("jane..doe@example.com", false)]
        public void IsValidEmail(string value, bool valid) => Assert.Equal(valid, Input.IsValidEmail(value));

        [Theory]
        [InlineData("(717) 555-0100", true)]
        [InlineData("717.555.0100", true)]
        [InlineData("555-0100", false)]
        public void IsValidPhoneNumber(string value, bool valid) => Assert.Equal(valid, Input.IsValidPhoneNumber(value));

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
            Assert.Equal("1:05", Input.ConvertMillisecondsToMinutesAndSeconds(65000));
            Assert.Equal("10:01", Input.ConvertMillisecondsToMinutesAndSeconds(601000));
        }
    }

    public class CryptoTests
    {
        [Fact]
        public void EncryptThenDecryptWithTheSamePasswordGivesTheText()
        {
            var secret = Crypto.Encrypt("hunter2 ü", "pass");

            Assert.NotEqual("hunter2 ü", secret);
            Assert.Equal("hunter2 ü", Crypto.Decrypt(secret, "pass"));
            Assert.Equal("", Crypto.Decrypt(secret, "other"));
        }

        [Fact]
        public async Task StoredUsernameIsReadBackAndBlankRemovesIt()
        {
            await Crypto.SetUsername("mockuser01", ok => Assert.True(ok));
            string read = null;
            await Crypto.GetUsername(v => read = v);
            Assert.Equal("mockuser01", read);

            await Crypto.SetUsername(" ", ok => Assert.True(ok));
            await Crypto.GetUsername(v => read = v);
            Assert.Equal("", read);
        }
    }

    public class CacheTests
    {
        [Fact]
        public void EntryExpiresAfterItsHours()
        {
            Cache.Instance.Save("expiry-short", "a", CacheCategoryType.Internet, null, 0.0000001);
            Cache.Instance.Save("expiry-long", "b", CacheCategoryType.Internet, null, 1);
            Thread.Sleep(20);

            Assert.Null(Cache.Instance.Get<string>("expiry-short"));
            Assert.Equal("b", Cache.Instance.Get<string>("expiry-long"));
        }

        [Fact]
        public void RemovingACategoryKeepsTheOthers()
        {
            new ApiResponse<string> { Output = { Result = "bill" } }.SaveCache("cat-bill", CacheCategoryType.Billing);
            Cache.Instance.Save("cat-ppv", "ppv", CacheCategoryType.PPV);

            new ApiResponse<string>().RemoveCache(CacheCategoryType.Billing);

            Assert.Null(Cache.Instance.Get<ApiResponse<string>>("cat-bill"));
            Assert.Equal("ppv", Cache.Instance.Get<string>("cat-ppv"));
        }
    }

    public class HttpTests
    {
        /// <summary>
        /// Answers one request on loopback with the given status and body, and hands back the
        /// request's head.
        /// </summary>
        static (string url, Task<string> head) Serve(int status, string body)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/x";
            var head = Task.Run(async () =>
            {
                using (var client = await listener.AcceptTcpClientAsync())
                using (var stream = client.GetStream())
                {
                    var buffer = new byte[8192];
                    var read = await stream.ReadAsync(buffer, 0, buffer.Length);
                    var request = Encoding.ASCII.GetString(buffer, 0, read);
                    var bytes = Encoding.UTF8.GetBytes(body);
                    var answer = $"HTTP/1.1 {status} X\r\nContent-Type: application/json\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n\r\n";
                    await stream.WriteAsync(Encoding.ASCII.GetBytes(answer));
                    await stream.WriteAsync(bytes);
                    listener.Stop();
                    return request;
                }
            });
            return (url, head);
        }

        [Fact]
        public async Task BearerTokenIsSentAndBodyReturned()
        {
            var (url, head) = Serve(200, "{\"ok\":1}");

            var body = await Http.SendRequest(HttpMethod.POST, url, "{}", HttpHeaderAuthType.Bearer, "tok123");

            Assert.Equal("{\"ok\":1}", body);
            Assert.Contains("Authorization: Bearer tok123", await head);
        }

        [Fact]
        public async Task ErrorStatusThrowsWithTheServersBody()
        {
            var (url, _) = Serve(401, "{\"errors\":[{\"detail\":\"Unauthorized\"}]}");

            var ex = await Assert.ThrowsAnyAsync<Exception>(() => Http.SendRequest(HttpMethod.GET, url, "", HttpHeaderAuthType.None, ""));

            Assert.Equal("Unauthorized", Json.DeserializeObject<ApiError>(ex.Message).Errors[0].Detail);
        }
    }
}
