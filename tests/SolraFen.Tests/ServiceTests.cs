using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Shared;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using Xunit;

namespace SolraFen.Tests
{
    /// <summary>
    /// Starts the provider API stand-in in this process on a free loopback port, points the app at
    /// it (SOLRAFEN_API_URL) and signs in through LoginService as mockuser01.
    /// </summary>
    public class ProviderApiFixture : IAsyncLifetime
    {
        WebApplication app;

        public async Task InitializeAsync()
        {
            string url;
            (app, url) = await ProviderApi.Server.Start();
            Environment.SetEnvironmentVariable("SOLRAFEN_API_URL", url);
            // Passing Fail as the errors callback makes a failed sign-in throw. The fixture and
            // every test in the class then fail, with the error serialized as JSON.
            await LoginService.Authenticate("mockuser01", "Northwind-01", p => Config.CurrentUser = p, ServiceTests.Fail);
        }

        public Task DisposeAsync() => app.DisposeAsync().AsTask();
    }

    /// <summary>
    /// The services' shared error path against the stand-in: error bodies and a missing token reach
    /// the errors callback.
    /// </summary>
    public class ServiceTests : IClassFixture<ProviderApiFixture>
    {
        /// <summary>
        /// Takes the fixture only so that xUnit creates it before the tests run.
        /// </summary>
        public ServiceTests(ProviderApiFixture fixture)
        {
        }

        internal static void Fail(ApiError error) => throw new Xunit.Sdk.XunitException(Json.SerializeObject(error));

        [Fact]
        public async Task ErrorBodiesAndMissingTokensReachTheErrorsCallback()
        {
            ApiError wrongPassword = null, noToken = null, missing = null;
            string webapi = null;
            var payment = new ApiRequest<MakePaymentRequest_5>();
            payment.input.AccountNumber = "1000001";
            var user = Config.CurrentUser;
            await LoginService.Authenticate("mockuser01", "wrong", p => { }, e => wrongPassword = e);
            await EsignService.Esign_GetLatest_1("no_such_document", r => { }, e => missing = e);
            // A malformed token makes the next two calls fail authorization. The finally block
            // puts the signed-in user back even if a call throws, so later tests keep a valid
            // token.
            Config.CurrentUser = new AuthenticationPayload { AccessToken = "not-a-token" };
            try
            {
                await InternetSpeedService.RateGroups_GetInternetRates_1("R1", "R", r => { }, e => noToken = e);
                await PaymentService.Payment_MakePayment_5(payment, r => { }, e => webapi = e);
            }
            finally
            {
                Config.CurrentUser = user;
            }

            Assert.Equal(("401", "The username or password is incorrect."), (wrongPassword.Errors[0].Status, wrongPassword.Errors[0].Detail));
            Assert.Equal(("404", "No such document."), (missing.Errors[0].Status, missing.Errors[0].Detail));
            Assert.Equal(("401", "A valid bearer token is required."), (noToken.Errors[0].Status, noToken.Errors[0].Detail));
            // The payment service reports failure as a plain message string, not as an ApiError.
            Assert.Equal("Failed to retrieve data.", webapi);
        }
    }
}
