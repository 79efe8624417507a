using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Shared;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using SolraFen.ViewModels.API.Appointments;
using SolraFen.ViewModels.API.Envoy;
using SolraFen.ViewModels.API.Scheduler;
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
            await LoginService.Authenticate("mockuser01", "Northwind-01", p => Config.CurrentUser = p, ServiceTests.Fail);
            await LoginService.GetUserInfo(i => Config.CurrentUserInfo = i, ServiceTests.Fail);
        }

        public Task DisposeAsync() => app.DisposeAsync().AsTask();
    }

    /// <summary>
    /// One test per service file: the app's own service call against the stand-in, asserting on
    /// what its callback received. The tests of this class run one at a time.
    /// </summary>
    public class ServiceTests : IClassFixture<ProviderApiFixture>
    {
        const string Acct = "1000001";
        const string Mac = "02A0C9E1B001";

        public ServiceTests(ProviderApiFixture fixture)
        {
        }

        internal static void Fail(string error) => throw new Xunit.Sdk.XunitException(error);

        internal static void Fail(ApiError error) => throw new Xunit.Sdk.XunitException(Json.SerializeObject(error));

        static ApiRequest<T> Req<T>(Action<T> set = null) where T : BaseRequestViewModel, new()
        {
            var request = new ApiRequest<T>();
            request.input.AccountNumber = Acct;
            set?.Invoke(request.input);
            return request;
        }

        static ApiRequest<BaseRequestViewModel> Req() => Req<BaseRequestViewModel>();

        [Fact]
        public async Task LoginService_RefreshGivesANewTokenThatReadsTheUser()
        {
            AuthenticationPayload refreshed = null;
            OAuthUserInfo info = null;
            await LoginService.RefreshAccess(Config.CurrentUser.RefreshToken, p => refreshed = p, Fail);
            Assert.NotEqual(Config.CurrentUser.AccessToken, refreshed.AccessToken);
            Config.CurrentUser = refreshed;
            await LoginService.GetUserInfo(i => info = i, Fail);

            Assert.Equal(("mockuser01", Acct, 3600L), (info.Username, info.AccountNumber, refreshed.ExpiresIn));
        }

        [Fact]
        public async Task AccountService_HomePhoneChangeShowsInAccountInfo()
        {
            ApiResponse<BaseResultViewModel> set = null;
            ApiResponse<GetAccountInfoResult_1> info = null;
            await AccountService.Account_SetHomePhone_1(Req<SetHomePhoneRequest_1>(r => r.NewHomePhone = "(717) 555-0199"), r => set = r, Fail);
            await AccountService.Account_GetAccountInfo_1(Req(), r => info = r, Fail);

            Assert.Equal(("true", "7175550199", "17331"), (set.Output.Result.ReturnStatus, info.Output.Result.HomePhone, info.Output.Result.Zip));
        }

        [Fact]
        public async Task AppointmentsService_CancelRemovesTheAppointment()
        {
            Appointments_GetScheduled_1 before = null, after = null;
            string answer = null;
            await AppointmentsService.Appointments_GetScheduled_1(Acct, "schedule", r => before = r, Fail);
            var cancel = new Appointments_SetScheduled_1 { Data = { Type = "schedule", Id = "A2" }, Meta = { Reason = "16" } };
            await AppointmentsService.Appointments_CancelSchedule_1(Acct, "A2", cancel, r => answer = r, Fail);
            await AppointmentsService.Appointments_GetScheduled_1(Acct, "schedule", r => after = r, Fail);

            Assert.Contains(before.Data, d => d.Id == "A2");
            Assert.Equal("OK", answer);
            Assert.DoesNotContain(after.Data, d => d.Id == "A2");
        }

        [Fact]
        public async Task BillingInfoService_ReadsBalanceDueDateAndBills()
        {
            ApiResponse<GetBillingInfoResult_1> bill = null;
            await BillingInfoService.Payment_GetBillingInfo_1(Req(), r => bill = r, Fail);

            Assert.Equal(3, bill.Output.Result.RecordIdSequence.Count);
            Assert.Equal(DateTime.Today.ToString("MM/01/yy", CultureInfo.InvariantCulture), bill.Output.Result.RecordIdSequence[0].BILLEDDATE);
            Assert.True(DateTime.TryParse(bill.Output.Result.Balance_1to30_DueDate, CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out _));
        }

        [Fact]
        public async Task EquipmentLocService_ListsTheDevices()
        {
            ApiResponse<GetEquipmentLocationResult_1> devices = null;
            await EquipmentLocService.Account_GetEquipmentLoc_1(Req(), r => devices = r, Fail);

            Assert.Equal(3, devices.Output.Result.RecordIdSequence.Count);
            Assert.Equal(("Internet Gateway", Mac), (devices.Output.Result.RecordIdSequence[0].ItemDesc, devices.Output.Result.RecordIdSequence[0].MACAddress));
        }

        [Fact]
        public async Task EquipmentService_ReadsTheModemAndRestartsDevices()
        {
            ApiResponse<GetEquipmentResult_1> equipment = null;
            ApiResponse<BaseResultViewModel> hit = null;
            await EquipmentService.Account_GetEquipment_1(Req(), r => equipment = r, Fail);
            await EquipmentService.Account_SendHit_1(Req(), r => hit = r, Fail);

            Assert.Equal(("Y", Mac, "true"), (equipment.Output.Result.AccountCanUpdate, equipment.Output.Result.RecordIdSequence.Single().MACAddress, hit.Output.Result.ReturnStatus));
        }

        [Fact]
        public async Task EsignService_ReadsTheSecurePlusTerms()
        {
            Esign_LatestDocument_1 terms = null;
            await EsignService.Esign_GetLatest_1("eero_secure_plus", r => terms = r, Fail);

            Assert.Contains("eero Secure+", terms.Data.Attributes.Sections[0].Body);
        }

        [Fact]
        public async Task FlashMessageService_AnswersTrue()
        {
            ApiResponse<GetFlashMessageResult_1> flash = null;
            await FlashMessageService.Account_GetFlashMessage_1(Req(), r => flash = r, Fail);

            Assert.Equal("true", flash.Output.Result.ReturnStatus);
        }

        [Fact]
        public async Task IdentityService_SubAccountIsCreatedControlledAndDeleted()
        {
            Identity_GetUser_1 created = null;
            Identity_GetUserChildren_1 children = null;
            string deleted = null;
            var child = new Identity_CreateUser_1 { Data = { Attributes = { Username = "mockuser01teen", ParentAccountNumber = Acct, FirstName = "Lee", LastName = "Doe", Email = "lee@example.com" } } };
            await IdentityService.Identity_CreateUser_1("", child, r => created = r, Fail);
            var controls = new Identity_UpdateParentalControls_1 { Data = { Id = "mockuser01teen", Attributes = { ParentalTv = "TVY7" } } };
            await IdentityService.Identity_UpdateParentalControls_1("mockuser01teen", controls, r => { }, Fail);
            await IdentityService.Identity_GetUserChildren_1("mockuser01", "parentalControls", r => children = r, Fail);
            await IdentityService.Identity_DeleteChild_1("mockuser01", "mockuser01teen", r => deleted = r, Fail);

            Assert.Equal("mockuser01teen", created.Data.Attributes.Username);
            Assert.Equal("tvy7", children.Included.Single(i => i.Id == "mockuser01teen").Attributes.ParentalTv);
            Assert.Equal("OK", deleted);
        }

        [Fact]
        public async Task InternetSpeedService_SpeedChangeShowsOnTheModemAndUsageIsRead()
        {
            ApiResponse<GetSpeedChangeResult_1> offers = null;
            ApiResponse<SetSpeedChangeResult_1> changed = null;
            ApiResponse<GetEquipmentResult_1> equipment = null;
            OpenVault_GetBandwidth_1 usage = null;
            await InternetSpeedService.Account_GetSpeedChange_1(Req<GetSpeedChangeRequest_1>(r => r.MACAddress = Mac), r => offers = r, Fail);
            var to = offers.Output.Result.RecordIdSequence.First(o => o.Msg == "");
            await InternetSpeedService.Account_SetSpeedChange_1(Req<SetSpeedChangeRequest_1>(r => { r.MACAddress = Mac; r.FromServiceCode = to.FromServiceCode; r.ToServiceCode = to.ToServiceCode; }), r => changed = r, Fail);
            await EquipmentService.Account_GetEquipment_1(Req(), r => equipment = r, Fail);
            await InternetSpeedService.OpenVault_GetBandwidth_1(Acct, Mac, "17331", r => usage = r, Fail);

            Assert.Equal(("true", to.ToServiceCode), (changed.Output.Result.ReturnStatus, equipment.Output.Result.RecordIdSequence[0].ServiceCode));
            Assert.Equal((4, "1024 GB"), (usage.Results.Count, usage.Results.Last().QuotaTxt));
        }

        [Fact]
        public async Task MOPService_AddedCardIsListedThenRemoved()
        {
            ApiResponse<CreateCCMopResult_2> created = null;
            ApiResponse<GetMOPResult_1> listed = null, after = null;
            ApiResponse<BaseResultViewModel> removed = null;
            await MOPService.CreateCCMop_2(Req<CreateCCMopRequest_2>(r => { r.CreditCardNumber = "5555555555554444"; r.ExpirationDate = DateTime.Today.AddYears(3).ToString("MMyy"); r.Save = "Y"; r.CreateRecur = "N"; }), r => created = r, Fail);
            await MOPService.Payment_GetMOP_1(Req(), r => listed = r, Fail);
            var card = listed.Output.Result.RecordIdSequence.Single(m => m.MOPNUMBER.EndsWith("4444"));
            await MOPService.Payment_SetMOPStatus_1(Req<SetMOPStatusRequest_1>(r => { r.ID = card.ID; r.MOPNumber = card.MOPNUMBER; r.Status = "I"; }), r => removed = r, Fail);
            await MOPService.Payment_GetMOP_1(Req(), r => after = r, Fail);

            Assert.Equal(("true", "MasterCard", "true"), (created.Output.Result.ReturnStatus, card.NICKNAME, removed.Output.Result.ReturnStatus));
            Assert.DoesNotContain(after.Output.Result.RecordIdSequence, m => m.ID == card.ID);
        }

        [Fact]
        public async Task MtaEquipmentService_AnswersTrue()
        {
            ApiResponse<GetMtaEquipmentResult_1> mta = null;
            await MtaEquipmentService.Account_GetMtaEquipment_1(Req(), r => mta = r, Fail);

            Assert.Equal("true", mta.Output.Result.ReturnStatus);
        }

        [Fact]
        public async Task OrderService_CommittedSecurePlusOrderEndsTheOffer()
        {
            ApiResponse<CreateOrderResult> order = null;
            ApiResponse<Order_OccuranceResult> occurrence = null;
            ApiResponse<Order_CommitResults> commit = null;
            ApiError refusal = null;
            await OrderService.Order_CreateOrder_1(new ApiDataRequest<CreateOrderRequest> { data = { attributes = { accountNumber = 1000001, orderType = "U" } } }, r => order = r, Fail);
            var id = order.Output.Result.data.id;
            await OrderService.Order_GetOccurances_1(id, "data", r => occurrence = r, Fail);
            await OrderService.Order_AddProduct_1(id, "data", "default", new AddProductRequest { data = { new AddProductRequest_Data { id = "51" } } }, r => { }, Fail);
            await OrderService.Order_PreCommit_1(id, r => { }, Fail);
            await OrderService.Order_Commit_1(id, r => commit = r, Fail);
            await AccountService.Account_CanOrderSecurePlus_1(Acct, true, r => { }, e => refusal = e);

            Assert.Contains(occurrence.Output.Result.data.relationships.available.data, p => p.id == "51");
            Assert.Equal(id, commit.Output.Result.data.id);
            Assert.Equal("Account already has Secure Plus", refusal?.Errors[0].Title);
        }

        [Fact]
        public async Task PPVService_OrderedShowtimeShowsOnTheEvent()
        {
            ApiPPVResponse before = null, after = null;
            string answer = null;
            await PPVService.PPV_By_Account(new ApiRequest<EmptyRequestViewModel>(), r => before = r, Fail, Acct, true);
            var available = before.Data.First(e => e.Attributes.Ordered == "");
            var show = before.Included.Single(s => s.Id == available.Relationships.ShowsHD.Data[0].Id);
            var order = new PPV_Order_1 { Data = { Id = show.Id, Attributes = { TitleCode = show.Attributes.TitleCode, ShowNumber = show.Attributes.ShowNumber } } };
            await PPVService.Order_PPVEvent_1(Acct, order, r => answer = r, Fail);
            await PPVService.PPV_By_Account(new ApiRequest<EmptyRequestViewModel>(), r => after = r, Fail, Acct, true);

            Assert.Equal("OK", answer);
            Assert.Equal(show.Id, after.Data.Single(e => e.Id == available.Id).Attributes.Ordered);
        }

        [Fact]
        public async Task PaperlessService_PendingEmailIsKeptAndEnrollmentShowsInAccountInfo()
        {
            Paperless_GetPendingPaperlessEmail_1 pending = null;
            ApiResponseMessage enrolled = null;
            ApiResponse<GetAccountInfoResult_1> info = null;
            var email = new Paperless_UpdatePendingPaperlessEmail_1 { Data = { Type = "pendingPaperlessEmail", Attributes = { AccountNumber = Acct, Email = "bills@example.net", Status = 1 } } };
            await PaperlessService.Paperless_UpdatePendingPaperlessEmail_1(email, r => { }, Fail);
            await PaperlessService.Paperless_GetPendingPaperlessEmail_1(Acct, r => pending = r, Fail);
            await PaperlessService.Paperless_Enroll_1(new Paperless_Enroll_1 { Data = { Attributes = { AccountNumber = Acct } } }, r => enrolled = r, Fail);
            await AccountService.Account_GetAccountInfo_1(Req(), r => info = r, Fail);

            Assert.Contains(pending.Data, d => d.Id == "bills@example.net");
            Assert.NotEmpty(enrolled.Message);
            Assert.Equal("E", info.Output.Result.BillHandling);
        }

        [Fact]
        public async Task PaymentCenterService_ListsTheCenters()
        {
            ApiResponse<ViewModels.API.Engage.PaymentCenters_1> centers = null;
            await PaymentCenterService.PaymentCenters_List_1(r => centers = r, Fail);

            Assert.Equal("Duncannon Location", centers.Output.Result.Data[0].Attributes.Title);
        }

        [Fact]
        public async Task PaymentService_PaymentLowersTheBalanceAndScheduledPaymentIsCancelled()
        {
            ApiResponse<GetBillingInfoResult_1> before = null, after = null;
            ApiResponse<MakePaymentResult_5> paid = null;
            ApiResponse<GetPaymentHistoryResult_1> history = null;
            ApiResponse<GetScheduledPaymentResult_1> scheduled = null;
            ApiResponse<BaseResultViewModel> cancelled = null;
            var today = DateTime.Today;
            await BillingInfoService.Payment_GetBillingInfo_1(Req(), r => before = r, Fail);
            await PaymentService.Payment_MakePayment_5(Req<MakePaymentRequest_5>(r => { r.ID = "1"; r.MOPAccountNumber = "XXXXXXXXXXXX1111"; r.PaymentAmount = "10.00"; r.From = "WEB"; r.PaymentDate = today.ToString("MMddyy"); }), r => paid = r, Fail);
            await BillingInfoService.Payment_GetBillingInfo_1(Req(), r => after = r, Fail);
            await PaymentService.Payment_GetPaymentHistory_1(Req(), r => history = r, Fail);
            await PaymentService.Payment_GetScheduledPayment_1(Req(), r => scheduled = r, Fail);
            var payment = scheduled.Output.Result.RecordIdSequence[0];
            await PaymentService.Payment_CancelScheduledPayment_1(Req<CancelScheduledPaymentRequest_1>(r => { r.ScheduledDate = payment.SCHEDULEDDATE.Replace("/", ""); r.RefCode = payment.REFCODE; }), r => cancelled = r, Fail);

            Assert.Equal("true", paid.Output.Result.ReturnStatus);
            Assert.Equal(Input.GetSafeUSCurrency(before.Output.Result.Calculated_Balance) - 10m, Input.GetSafeUSCurrency(after.Output.Result.Calculated_Balance));
            Assert.Contains(history.Output.Result.RecordIdSequence, h => h.Amount == "10.00" && h.TransactionDate == today.ToString("MM/dd/yy", CultureInfo.InvariantCulture));
            Assert.Equal("true", cancelled.Output.Result.ReturnStatus);
        }

        [Fact]
        public async Task SchedulerService_OpenSlotTakesTheRescheduledAppointment()
        {
            Scheduler_GetAvailableSchedule_1 slots = null;
            Appointments_GetScheduled_1 list = null;
            var day = DateTime.Today.AddDays(DateTime.Today.DayOfWeek == DayOfWeek.Saturday ? 2 : 1);
            await SchedulerService.Scheduler_GetAvailableSchedule_1(Acct, "IR", "1", "2", day.ToString("yyyyMMdd"), r => slots = r, Fail);
            var slot = slots.Data.Last();
            await AppointmentsService.Appointments_SetScheduled_1(Acct, "A1", new Appointments_SetScheduled_1 { Data = { Type = "schedule", Id = slot.Id } }, r => { }, Fail);
            await AppointmentsService.Appointments_GetScheduled_1(Acct, "schedule", r => list = r, Fail);
            var schedule = list.Included.Single(i => i.Id == list.Data.Single(d => d.Id == "A1").Relationships.Schedule.Data.Id);

            Assert.Equal((day.ToString("yyyy-MM-dd"), slot.Attributes.Window), (schedule.Attributes.Date, schedule.Attributes.Window));
        }

        [Fact]
        public async Task SecurityQuestionService_NewAnswersAreRead()
        {
            ApiResponse<BaseResultViewModel> set = null;
            ApiResponse<GetSecurityQuestionResult_1> read = null;
            await SecurityQuestionService.Account_SetSecurityQuestions_1(Req<SetSecurityQuestionRequest_1>(r => { r.Section1Question = "What was the make of your first car?"; r.Section1Answer = "Saab"; r.Section2Question = "What is your favorite movie?"; r.Section2Answer = "Up"; }), r => set = r, Fail);
            await SecurityQuestionService.Account_GetSecurityQuestions_1(Req(), r => read = r, Fail);

            Assert.Equal(("true", "Saab", "What is your favorite movie?"), (set.Output.Result.ReturnStatus, read.Output.Result.Section1Answer, read.Output.Result.Section2Question));
            Assert.Equal(3, read.Output.Result.RecordIdSequence.Count);
        }

        [Fact]
        public async Task TextSettingsService_SwitchedAlertIsRead()
        {
            ApiResponse<GetTextSettingsResult_1> read = null;
            await TextSettingsService.Account_SetTextSetting_1(Req<SetTextSettingRequest_1>(r => { r.SeqNumber = 2; r.Status = "A"; }), r => { }, Fail);
            await TextSettingsService.Account_GetTextSettings_1(Req(), r => read = r, Fail);

            Assert.Equal("A", read.Output.Result.RecordIdSequence.Single(s => s.SeqNumber == 2).Status);
        }

        [Fact]
        public async Task TransactionsService_ListsTheBillsCharges()
        {
            ApiResponse<GetTransactionsResult_1> transactions = null;
            await TransactionsService.Account_GetTransactions_1(Req(), r => transactions = r, Fail);

            Assert.Contains(transactions.Output.Result.RecordIdSequence, t => t.DESCRIPTION == "Basic Plus TV" && t.AMOUNT == "64.99");
        }

        [Fact]
        public async Task VoicemailService_MessageIsPlayedAndDeleted()
        {
            Voicemail_GetBoxes_1 boxes = null;
            Voicemail_GetMessages_1 messages = null, left = null;
            byte[] mp3 = null;
            string deleted = null, features = null;
            await VoicemailService.Voicemail_GetBoxes_1(Acct, r => boxes = r, Fail);
            var box = boxes.Data.Single().Id;
            await VoicemailService.Voicemail_GetMessages_1(Acct, box, r => messages = r, Fail);
            var message = messages.Data[0].Id;
            await VoicemailService.Voicemail_GetMessageMp3_1(Acct, box, message, r => mp3 = r, Fail);
            await VoicemailService.Voicemail_DeleteMessage_1(Acct, box, message, r => deleted = r, Fail);
            await VoicemailService.Voicemail_GetMessages_1(Acct, box, r => left = r, Fail);
            await VoicemailService.Voicemail_ManageFeatures_1(Acct, r => features = r, Fail);

            Assert.Equal((0xFF, 0xFB), (mp3[0], mp3[1]));
            Assert.Equal(("OK", messages.Data.Count - 1), (deleted, left.Data.Count));
            Assert.Contains("href=\"https://", features);
        }

        [Fact]
        public async Task ErrorBodiesAndMissingTokensReachTheErrorsCallback()
        {
            ApiError wrongPassword = null, noToken = null, missing = null;
            string webapi = null;
            var user = Config.CurrentUser;
            await LoginService.Authenticate("mockuser01", "wrong", p => { }, e => wrongPassword = e);
            await EsignService.Esign_GetLatest_1("no_such_document", r => { }, e => missing = e);
            Config.CurrentUser = new AuthenticationPayload { AccessToken = "not-a-token" };
            try
            {
                await InternetSpeedService.RateGroups_GetInternetRates_1("R1", "R", r => { }, e => noToken = e);
                await PaymentService.Payment_MakePayment_5(Req<MakePaymentRequest_5>(), r => { }, e => webapi = e);
            }
            finally
            {
                Config.CurrentUser = user;
            }

            Assert.Equal(("401", "The username or password is incorrect."), (wrongPassword.Errors[0].Status, wrongPassword.Errors[0].Detail));
            Assert.Equal(("404", "No such document."), (missing.Errors[0].Status, missing.Errors[0].Detail));
            Assert.Equal(("401", "A valid bearer token is required."), (noToken.Errors[0].Status, noToken.Errors[0].Detail));
            Assert.Equal("Failed to retrieve data.", webapi);
        }
    }
}
