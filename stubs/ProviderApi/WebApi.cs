// Stand-in for the provider's web API (stubs/ProviderApi), not the provider's code: the webapi
// calls, POST /webapi/1/{name} with {"input": {...}}, answered as {"Output": {"Result": {...}}}.
// A refused change answers ReturnStatus "false" with the reason in ReturnMessage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using SolraFen.Models;
using SolraFen.ViewModels.API;

namespace SolraFen.ProviderApi
{
    public static class WebApi
    {
        static readonly Dictionary<string, string> cardNames = new Dictionary<string, string> { { "VI", "Visa" }, { "MC", "MasterCard" }, { "AX", "American Express" }, { "DI", "Discover" } };

        public static void Map(WebApplication app, Store store)
        {
            var calls = Calls(store);
            app.On(store, "POST", "/webapi/1/{name}", c =>
            {
                var input = c.Body?["input"] as JObject ?? throw Server.Problem(400, "Bad Request", "The body must carry \"input\".");
                var call = calls.GetValueOrDefault(c["name"]) ?? throw Server.Problem(404, "Not Found", $"There is no webapi call {c["name"]}.");
                Server.Mine(c, (string)input["AccountNumber"]);
                return new ApiResponse<object> { Output = { Result = call(c.Account, input) } };
            });
        }

        static BaseResultViewModel Ok(string message = "") => new BaseResultViewModel { ReturnStatus = "true", ReturnMessage = message };

        static BaseResultViewModel No(string message) => new BaseResultViewModel { ReturnStatus = "false", ReturnMessage = message };

        static T Ok<T>(T result) where T : BaseResultViewModel
        {
            result.ReturnStatus = "true";
            return result;
        }

        static Dictionary<string, Func<Account, JObject, object>> Calls(Store store)
        {
            var calls = new Dictionary<string, Func<Account, JObject, object>>();
            // Account
            calls["Account_GetAccountInfo_1"] = (a, i) => Ok(a.Info);
            calls["Account_SetHomePhone_1"] = (a, i) => Phone(i.ToObject<SetHomePhoneRequest_1>().NewHomePhone, p => a.Info.HomePhone = p);
            calls["Account_SetTextPhone_1"] = (a, i) => Phone(i.ToObject<SetTextPhoneRequest_1>().NewTextPhone, p => a.Info.TextPhone = p);
            calls["Account_GetFSecureLicense"] = (a, i) => a.Modems.Count == 0 ? No("This account has no internet service.") : Ok(new GetFSecureLicenseResult { LicenseKey = a.FSecure });
            calls["Account_CanOrderSecurePlus_1"] = (a, i) => a.Modems.Count == 0 ? No("Account has no internet service") : a.SecurePlus ? No("Account already has Secure Plus") : Ok();
            calls["Account_GetEBill_EMailAddress_1"] = (a, i) => Ok(new GetEBillEmailAddressResult_1 { RecordIdSequence = a.EBill.Select(e => new GetEBillEmailAddressResultRecord_1 { EmailAddress = e }).ToList() });
            calls["Account_SetEBill_1"] = (a, i) =>
            {
                var r = i.ToObject<SetEBillRequest_1>();
                if (r.BillHandling != "E" && r.BillHandling != "1")
                {
                    return No("BillHandling must be E or 1.");
                }
                if (r.BillHandling == "E" && a.EBill.Count == 0)
                {
                    return No("You must have at least 1 verified email address.");
                }
                a.Info.BillHandling = r.BillHandling;
                return Ok();
            };
            calls["Account_SetEBill_EMailAddress_1"] = (a, i) =>
            {
                var r = i.ToObject<SetEBill_EmailAddressRequest_1>();
                if (!Store.Same(r.Function, "DELETE"))
                {
                    return No("Function must be DELETE.");
                }
                return a.EBill.RemoveAll(e => Store.Same(e, r.EmailAddress)) > 0 ? Ok() : No("That email address is not on the account.");
            };
            calls["Account_GetSecurityQuestions_1"] = (a, i) => Ok(new GetSecurityQuestionResult_1
            {
                Section1Question = a.Questions[0], Section1Answer = a.Questions[1], Section2Question = a.Questions[2], Section2Answer = a.Questions[3],
                RecordIdSequence = store.Questions1.Select(q => new GetSecurityQuestionResultRecord_1 { Section1ValidQuestion = q }).ToList(),
                RecordId1Sequence = store.Questions2.Select(q => new GetSecurityQuestionResultRecord1_1 { Section2ValidQuestion = q }).ToList()
            });
            calls["Account_SetSecurityQuestions_1"] = (a, i) =>
            {
                var r = i.ToObject<SetSecurityQuestionRequest_1>();
                if (!store.Questions1.Contains(r.Section1Question) || !store.Questions2.Contains(r.Section2Question))
                {
                    return No("Please pick each question from its list.");
                }
                if (string.IsNullOrWhiteSpace(r.Section1Answer) || string.IsNullOrWhiteSpace(r.Section2Answer))
                {
                    return No("Please answer both questions.");
                }
                a.Questions = new[] { r.Section1Question, r.Section1Answer, r.Section2Question, r.Section2Answer };
                return Ok();
            };
            calls["Account_GetTextSettings_1"] = (a, i) => Ok(new GetTextSettingsResult_1
            {
                RecordIdSequence = store.TextAlerts.Select((d, n) => new GetTextSettingsResultRecord_1 { SeqNumber = n + 1, Description = d, Status = a.AlertsOn.Contains(n + 1) ? "A" : "I" }).ToList()
            });
            calls["Account_SetTextSetting_1"] = (a, i) =>
            {
                var r = i.ToObject<SetTextSettingRequest_1>();
                if (r.SeqNumber < 1 || r.SeqNumber > store.TextAlerts.Count || (r.Status != "A" && r.Status != "I"))
                {
                    return No("There is no such text alert setting.");
                }
                a.AlertsOn.Remove(r.SeqNumber);
                if (r.Status == "A")
                {
                    a.AlertsOn.Add(r.SeqNumber);
                }
                return Ok();
            };

            // Equipment and internet
            calls["Account_GetEquipment_1"] = (a, i) => a.Modems.Count == 0 && !a.Internet ? No("Internet equipment cannot be found.") : Ok(new GetEquipmentResult_1
            {
                AccountCanUpdate = "Y",
                RecordIdSequence = a.Modems.Select(m => (m, p: Plan(store, m.Plan))).Select(x => new GetEquipmentResultRecord_1 { MACAddress = x.m.Mac, DocsisVersion = x.m.Docsis, ServiceCode = x.p.Code, ServiceCodeDesc = x.p.Desc, Rate = x.p.Rate, ItemCanUpdate = "Y" }).ToList()
            });
            calls["Account_GetEquipmentLoc_1"] = (a, i) => Ok(new GetEquipmentLocationResult_1 { RecordIdSequence = a.Devices });
            calls["Account_SendHit_1"] = (a, i) => a.Devices.Count == 0 ? No("There is no equipment on this account.") : Ok("Your devices will restart in a few minutes.");
            calls["Account_GetSpeedChange_1"] = (a, i) =>
            {
                var modem = a.Modem(i.ToObject<GetSpeedChangeRequest_1>().MACAddress);
                if (modem == null)
                {
                    return No("Internet equipment cannot be found.");
                }
                var from = Plan(store, modem.Plan);
                return Ok(new GetSpeedChangeResult_1
                {
                    RecordIdSequence = store.Plans.Where(p => Store.Amount(p.Rate) > Store.Amount(from.Rate)).Select(p => new GetSpeedChangeResultRecord_1
                    {
                        FromServiceCode = from.Code, FromServiceCodeDesc = from.Desc, FromRate = from.Rate, ToServiceCode = p.Code, ToServiceCodeDesc = p.Desc, ToRate = p.Rate, Savings = "0.00", Msg = p.Msg
                    }).ToList()
                });
            };
            calls["Account_SetSpeedChange_1"] = (a, i) =>
            {
                var r = i.ToObject<SetSpeedChangeRequest_1>();
                var modem = a.Modem(r.MACAddress);
                var to = store.Plans.FirstOrDefault(p => p.Code == r.ToServiceCode);
                if (modem == null || modem.Plan != r.FromServiceCode || to == null || to.Msg != "")
                {
                    return No("This speed change is not available. Please call 1-800-555-0100.");
                }
                modem.Plan = to.Code;
                return Ok("Your modem will restart with the new speed.");
            };

            // Billing and payments
            calls["Payment_GetBillingInfo_1"] = (a, i) =>
            {
                var auto = a.Mop(a.AutoPay);
                return Ok(new GetBillingInfoResult_1
                {
                    Calculated_Balance = a.Balance, Balance_1to30_Amount = a.Due, Balance_1to30_DueDate = a.DueDate, Delinquent_Balance = a.PastDue,
                    AutoPay_MOP = auto?.Kind ?? "", AutoPay_MOPSeq = auto?.Seq ?? "", MaxScheduleDate = Store.Date(DateTime.Today.AddDays(60), "MM/dd/yyyy"),
                    RecordIdSequence = a.Bills.Select((amount, n) => Store.Bill(n, amount)).ToList()
                });
            };
            calls["Payment_GetPaymentInfo_2"] = (a, i) => Ok(new GetPaymentInfoResult_2
            {
                LastPaymentDate = a.History.LastOrDefault()?.TransactionDate ?? "", LastPaymentAmount = a.History.LastOrDefault()?.Amount ?? "",
                TotalPendingPayments = a.Pending.Sum(p => Store.Amount(p.Amount)).ToString("#.00", CultureInfo.InvariantCulture), RecordIdSequence = a.Pending
            });
            calls["Payment_GetPaymentHistory_1"] = (a, i) => Ok(new GetPaymentHistoryResult_1 { PaymentThruDate = Store.Date(DateTime.Today), RecordIdSequence = a.History });
            calls["Account_GetTransactions_1"] = (a, i) => Ok(new GetTransactionsResult_1 { RecordIdSequence = a.Transactions });
            calls["Payment_GetScheduledPayment_1"] = (a, i) => Ok(new GetScheduledPaymentResult_1 { RecordIdSequence = a.Scheduled });
            calls["Payment_CancelScheduledPayment_1"] = (a, i) =>
            {
                var r = i.ToObject<CancelScheduledPaymentRequest_1>();
                return a.Scheduled.RemoveAll(s => s.REFCODE == r.RefCode && s.SCHEDULEDDATE.Replace("/", "") == r.ScheduledDate) > 0 ? Ok() : No("That scheduled payment was not found.");
            };
            calls["Payment_MakePayment_5"] = (a, i) =>
            {
                var r = i.ToObject<MakePaymentRequest_5>();
                var mop = a.Mop(r.ID);
                var amount = Store.Amount(r.PaymentAmount);
                var today = DateTime.Today;
                if (mop == null || mop.Number != r.MOPAccountNumber)
                {
                    return No("Please select a payment method.");
                }
                if (amount <= 0)
                {
                    return No("Payment must be greater than $0.00.");
                }
                if (!DateTime.TryParseExact(r.PaymentDate, "MMddyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) || date < today || date > today.AddDays(60))
                {
                    return No($"Please pick a payment date from today to {Store.Date(today.AddDays(60), "MM/dd/yyyy")}.");
                }
                if (date > today)
                {
                    a.Scheduled.Add(new GetScheduledPaymentResultRecord_1 { AMOUNT = Store.Money(amount), MOPNUMBER = mop.Number, EXPIREDATE = mop.ExpireDate, SCHEDULEDDATE = Store.Date(date), REFCODE = store.Next("SP") });
                }
                else
                {
                    a.Pay(amount, mop, "Payment - Thank You", store.Next("C"));
                }
                return new MakePaymentResult_5 { ReturnStatus = "true", AuthorizationCode = store.Next("AUTH") };
            };
            calls["Payment_CreateRecur_1"] = (a, i) =>
            {
                var r = i.ToObject<CreateRecurRequest_1>();
                var mop = a.Mop(r.MOPCode, r.MOPSeq);
                if (mop == null)
                {
                    return No("Error activating AutoPay: the payment method was not found.");
                }
                a.AutoPay = mop.Id;
                return Ok();
            };
            calls["Payment_CancelRecur_1"] = (a, i) =>
            {
                var r = i.ToObject<CancelRecurRequest_1>();
                var auto = a.Mop(a.AutoPay);
                if (auto == null || auto.Kind != r.MOPCode || auto.Seq != r.MOPSeq)
                {
                    return No("That payment method is not enrolled in AutoPay.");
                }
                a.AutoPay = "";
                return Ok();
            };

            // Methods of payment
            calls["Payment_GetMOP_1"] = (a, i) =>
            {
                var auto = a.Mop(a.AutoPay);
                return Ok(new GetMOPResult_1 { AutoPayMOP = auto?.Kind ?? "", AutoPayMOPSeq = auto?.Seq ?? "", AutoPayMOPNumber = auto?.Number ?? "", RecordIdSequence = a.Mops.Select(m => m.Record()).ToList() });
            };
            calls["Payment_CreateCCMop_2"] = (a, i) =>
            {
                var r = i.ToObject<CreateCCMopRequest_2>();
                var number = Store.Digits(r.CreditCardNumber);
                var kind = number.Length < 13 || number.Length > 19 ? "" : number[0] switch { '4' => "VI", '5' => "MC", '3' => "AX", '6' => "DI", _ => "" };
                if (kind == "")
                {
                    return No("Please enter a valid Visa, MasterCard, American Express or Discover card number.");
                }
                if (!(Store.Expiry(r.ExpirationDate) is DateTime exp) || exp.AddMonths(1) <= DateTime.Today)
                {
                    return No("Please enter an expiration date that has not passed.");
                }
                var mop = a.AddMop(kind, number.Substring(number.Length - 4), r.ExpirationDate, cardNames[kind]);
                a.AutoPay = r.CreateRecur == "Y" ? mop.Id : a.AutoPay;
                return Ok(new CreateCCMopResult_2());
            };
            calls["Payment_CreateDDMop_2"] = (a, i) =>
            {
                var r = i.ToObject<CreateDDMopRequest_2>();
                var number = Store.Digits(r.BankAccountNumber);
                var saving = Store.Same(r.BankAccountType, "S") || Store.Same(r.BankAccountType, "saving");
                if (number.Length < 4 || number.Length > 17 || Store.Digits(r.BankRoutingNumber).Length != 9 || (!saving && !Store.Same(r.BankAccountType, "C") && !Store.Same(r.BankAccountType, "checking")))
                {
                    return No("Please check that all fields are complete and valid.");
                }
                var mop = a.AddMop(saving ? "SV" : "CK", number.Substring(number.Length - 4), "", string.IsNullOrWhiteSpace(r.Nickname) ? (saving ? "Savings" : "Checking") : r.Nickname.Trim());
                a.AutoPay = r.CreateRecur == "Y" ? mop.Id : a.AutoPay;
                return Ok(new CreateDDMopResult_2());
            };
            calls["Payment_ChangeCC_2"] = (a, i) =>
            {
                var r = i.ToObject<ChangeCCRequest_2>();
                var mop = a.Mop(r.MOPCode, r.MOPSeq);
                if (mop == null || !mop.IsCard || mop.Number != r.MOPAccountNumber)
                {
                    return No("That card was not found.");
                }
                if (!(Store.Expiry(r.ExpirationDate) is DateTime exp) || exp.AddMonths(1) <= DateTime.Today)
                {
                    return No("Please enter an expiration date that has not passed.");
                }
                mop.Exp = r.ExpirationDate;
                a.Scheduled.Where(s => s.MOPNUMBER == mop.Number).ToList().ForEach(s => s.EXPIREDATE = mop.ExpireDate);
                return Ok();
            };
            calls["Payment_SetMOPStatus_1"] = (a, i) =>
            {
                var r = i.ToObject<SetMOPStatusRequest_1>();
                var mop = a.Mop(r.ID);
                if (mop == null || mop.Number != r.MOPNumber || (r.Status != "A" && r.Status != "I"))
                {
                    return No("That payment method was not found.");
                }
                if (r.Status == "I" && mop.Id == a.AutoPay)
                {
                    return No("The AutoPay payment method can't be removed.");
                }
                if (r.Status == "I")
                {
                    a.Mops.Remove(mop);
                }
                return Ok();
            };
            return calls;
        }

        static Plan Plan(Store store, string code) => store.Plans.FirstOrDefault(p => p.Code == code) ?? new Plan { Code = code };

        static BaseResultViewModel Phone(string value, Action<string> set)
        {
            var digits = Store.Digits(value);
            if (digits.Length == 11 && digits[0] == '1')
            {
                digits = digits.Substring(1);
            }
            if (digits.Length != 10)
            {
                return No("Please enter a 10-digit phone number.");
            }
            set(digits);
            return Ok();
        }
    }
}
