// Stand-in for the provider's web API (stubs/ProviderApi), not the provider's code: the envoy
// calls (identity, paperless, voicemail, pay-per-view, usage meter) in their JSON:API shapes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using SolraFen.Models;
using SolraFen.ViewModels.API.Envoy;

namespace SolraFen.ProviderApi
{
    /// <summary>
    /// Users are the signed-in holder or its sub-accounts; voicemail audio is the message's length of
    /// silent MPEG-1 Layer III frames (32 kbit/s, 32 kHz, mono, 144 bytes, one per 36 ms).
    /// </summary>
    public static class Envoy
    {
        public static void Map(WebApplication app, Store store)
        {
            const string user = "/envoy/v1/identity/user";
            app.On(store, "GET", user + "/{user}", c => UserDoc(c.Account, Own(c, c["user"]), c["include"]));
            app.On(store, "GET", user + "/{user}/children", c =>
            {
                var a = Holder(c, c["user"]);
                var doc = new Identity_GetUserChildren_1 { Data = a.Children.Select(u => Fill(new Identity_GetUserChildren_Data_1(), a, u)).ToList() };
                if (c["include"].Contains("parentalControls"))
                {
                    doc.Included = a.Children.Select(u => new Identity_GetUserChildren_Included_1 { Id = u.Username, Attributes = u.Parental }).ToList();
                }
                return doc;
            });
            app.On(store, "POST", user, c =>
            {
                var r = c.Read<Identity_CreateUser_1>().Data.Attributes;
                Server.Mine(c, r.ParentAccountNumber);
                if (string.IsNullOrWhiteSpace(r.Username) || (r.Email != "" && !Store.IsEmail(r.Email)))
                {
                    throw Server.Problem(400, "Invalid user", "Please enter a username and a valid email address.");
                }
                if (store.Find(r.Username) != null || store.Accounts.Any(a => a.Child(r.Username) != null))
                {
                    throw Server.Problem(409, "Username taken", "That username is already in use.");
                }
                var child = new User { Username = r.Username.Trim(), FirstName = r.FirstName, LastName = r.LastName, Email = r.Email };
                c.Account.Children.Add(child);
                return UserDoc(c.Account, child, c["include"]);
            });
            app.On(store, "PATCH", user + "/{user}", c => UserDoc(c.Account, Update(Holder(c, c["user"]), c.Read<Identity_UpdateUser_1>()), ""));
            app.On(store, "PATCH", user + "/{user}/child/{child}", c => UserDoc(c.Account, Update(Child(c), c.Read<Identity_UpdateUserChild_1>()), ""));
            app.On(store, "DELETE", user + "/{user}/child/{child}", c =>
            {
                c.Account.Children.Remove(Child(c));
                return Results.Text("OK");
            });
            app.On(store, "PATCH", "/envoy/v1/identity/parentalControls/{user}", c =>
            {
                var u = Own(c, c["user"]);
                var r = c.Read<Identity_UpdateParentalControls_1>().Data.Attributes;
                var p = u.Parental;
                p.ParentalTv = r.ParentalTv?.ToLowerInvariant() ?? p.ParentalTv;
                p.ParentalMovie = r.ParentalMovie?.ToLowerInvariant() ?? p.ParentalMovie;
                p.AllowUnrated = r.AllowUnrated ?? p.AllowUnrated;
                p.AllowNsfw = r.AllowNsfw ?? p.AllowNsfw;
                return new Identity_GetParentalControls_1 { Data = Controls(u) };
            });
            app.On(store, "POST", "/envoy/v1/identity/recoverPassword", c => string.IsNullOrWhiteSpace((string)c.Read<Newtonsoft.Json.Linq.JObject>()["username"])
                ? throw Server.Problem(400, "Missing username", "Please enter your username.")
                : new ApiResponseMessage { Message = "If the username is on file, an email is on its way." });

            app.On(store, "GET", "/envoy/v1/pendingPaperlessEmail/{acct}", c => Pending(c.Account));
            app.On(store, "POST", "/envoy/v1/pendingPaperlessEmail", c =>
            {
                var r = c.Read<Paperless_UpdatePendingPaperlessEmail_1>().Data.Attributes;
                var a = c.Account;
                Server.Mine(c, r.AccountNumber);
                if (!Store.IsEmail(r.Email))
                {
                    throw Server.Problem(400, "Invalid email", "Please enter a valid email address.");
                }
                a.PendingEmails.RemoveAll(e => Store.Same(e, r.Email));
                if (r.Status == 0)
                {
                    a.EBill.RemoveAll(e => Store.Same(e, r.Email));
                }
                else if (!a.EBill.Any(e => Store.Same(e, r.Email)))
                {
                    a.PendingEmails.Add(r.Email);
                }
                return Pending(a);
            });
            app.On(store, "POST", "/envoy/v1/paperless/enroll", c =>
            {
                Server.Mine(c, c.Read<Paperless_Enroll_1>().Data.Attributes.AccountNumber);
                if (c.Account.EBill.Count == 0)
                {
                    throw Server.Problem(400, "No verified email", "You must have at least 1 verified email address.");
                }
                c.Account.Info.BillHandling = "E";
                return new ApiResponseMessage { Message = "You are enrolled in paperless billing." };
            });

            const string vm = "/envoy/v1/voicemail/{acct}";
            app.On(store, "GET", vm + "/boxes", c => new Voicemail_GetBoxes_1 { Data = c.Account.Boxes.Select(BoxData).ToList() });
            app.On(store, "GET", vm + "/boxes/{box}", c => new Voicemail_GetBox_1 { Data = BoxData(Box(c)) });
            app.On(store, "GET", vm + "/boxes/{box}/settings", c =>
            {
                var settings = JsonConvert.DeserializeObject<Voicemail_GetBoxSettings_Attributes_1>(JsonConvert.SerializeObject(store.VoicemailSettings));
                settings.CallerIdConfig.CallerIdNumber = Box(c).Phone;
                return new Voicemail_GetBoxSettings_1 { Data = { Attributes = settings } };
            });
            app.On(store, "GET", vm + "/boxes/{box}/messages", c => new Voicemail_GetMessages_1 { Data = Box(c).Messages });
            app.On(store, "GET", vm + "/boxes/{box}/messages/{msg}/mp3", c =>
            {
                var message = Message(c);
                Box(c).Unread.Remove(message.Id);
                return Results.Bytes(Mp3(message.Attributes.LengthInSeconds), "audio/mpeg");
            });
            app.On(store, "DELETE", vm + "/boxes/{box}/messages/{msg}", c =>
            {
                var box = Box(c);
                box.Messages.Remove(Message(c));
                box.Unread.Remove(c["msg"]);
                return Results.Text("OK");
            });
            // The features page lives on another site: the answer is a 303 without a Location,
            // whose body links to it; the app reads the link from the failed call's text.
            app.On(store, "GET", vm + "/manageFeatures", c => Results.Content($"<html><body>\n<a href=\"https://voicemail.provider.example/features?account={c.Account.AccountNumber}\">Manage voicemail features</a>\n</body></html>", "text/html", null, 303));

            app.On(store, "GET", "/envoy/v1/ppv_events/{acct}", c =>
            {
                var a = c.Account;
                var doc = new ApiPPVResponse();
                foreach (var e in a.Info.PPVCapable == "Y" ? store.Ppv : Enumerable.Empty<PpvEvent>())
                {
                    doc.Data.Add(new PPVEventData
                    {
                        Id = e.Id,
                        Attributes = { Title = e.Title, Description = e.Description, Artwork = { Src = e.Image }, Thumbnail = { Src = e.Image }, Ordered = a.PpvOrders.GetValueOrDefault(e.Id, "") },
                        Relationships =
                        {
                            ShowsHD = { Data = e.Shows.Where(s => s.Attributes.HD == "true").Select(s => new PPVShow { Id = s.Id }).ToList() },
                            ShowsSD = { Data = e.Shows.Where(s => s.Attributes.HD != "true").Select(s => new PPVShow { Id = s.Id }).ToList() }
                        }
                    });
                    doc.Included.AddRange(c["include"].Contains("shows") ? e.Shows : Enumerable.Empty<PPVIncluded>());
                }
                return doc;
            });
            app.On(store, "POST", "/envoy/v1/ppv_events/{acct}/order", c =>
            {
                var r = c.Read<PPV_Order_1>().Data;
                var e = store.Ppv.FirstOrDefault(x => x.Shows.Any(s => s.Id == r.Id && s.Attributes.TitleCode == r.Attributes.TitleCode && s.Attributes.ShowNumber == r.Attributes.ShowNumber));
                if (c.Account.Info.PPVCapable != "Y")
                {
                    throw Server.Problem(403, "Not available", "Pay-per-view is not available on this account.");
                }
                if (e == null)
                {
                    throw Server.Problem(404, "Showtime not found", "That showtime is no longer available. Please pick a different time.");
                }
                if (c.Account.PpvOrders.ContainsKey(e.Id))
                {
                    // The order system declines a second order of an event with a status other than OK.
                    return Results.Text("DECLINED: already ordered");
                }
                c.Account.PpvOrders[e.Id] = r.Id;
                return Results.Text("OK");
            });

            app.On(store, "GET", "/envoy/v1/openvault/um/data.action", c =>
            {
                var a = c.Account;
                Server.Mine(c, c["accountNumber"]);
                Modem(c, c["macAddress"]);
                var usage = new OpenVault_GetBandwidth_1();
                for (var n = 0; n < a.Usage.Count; n++)
                {
                    var gb = a.Usage[n];
                    usage.Results.Add(new OpenVault_GetBandwidth_Usage_1
                    {
                        Period = Store.Date(Store.FirstOfMonth(n + 1 - a.Usage.Count), "yyyy-MM-dd"),
                        TotalDnOctets = ((long)(gb * 0.9 * (1L << 30))).ToString(), TotalUpOctets = ((long)(gb * 0.1 * (1L << 30))).ToString(),
                        TotalOctetsTxt = $"{gb:0.#} GB", QuotaTxt = a.Quota > 0 ? $"{a.Quota} GB" : "Unlimited", RemainingTxt = a.Quota > 0 ? $"{Math.Max(0, a.Quota - gb):0.#} GB" : "Unlimited"
                    });
                }
                return Xml(usage);
            });
        }

        static User Own(Call c, string username) => Store.Same(username, c.Account.Username) ? c.Account : c.Account.Child(username) ?? throw Server.Problem(404, "Not Found", "There is no such user on this account.");

        static Account Holder(Call c, string username) => Store.Same(username, c.Account.Username) ? c.Account : throw Server.Problem(403, "Forbidden", "That user is not the signed-in user.");

        static User Child(Call c) => Holder(c, c["user"]).Child(c["child"]) ?? throw Server.Problem(404, "Not Found", "There is no such sub-account.");

        static T Fill<T>(T data, Account a, User u) where T : Identity_GetUser_Data_1
        {
            data.Id = u.Username;
            data.Attributes = new Identity_GetUser_Attributes_1 { Username = u.Username, AccountNumber = a.AccountNumber, FirstName = u.FirstName, LastName = u.LastName, Email = u.Email };
            return data;
        }

        static Identity_GetUser_Included_1 Controls(User u) => new Identity_GetUser_Included_1 { Id = u.Username, Attributes = u.Parental };

        static Identity_GetUser_1 UserDoc(Account a, User u, string include)
        {
            var doc = new Identity_GetUser_1 { Data = Fill(new Identity_GetUser_Data_1(), a, u) };
            if (include.Contains("parentalControls"))
            {
                doc.Included.Add(Controls(u));
            }
            return doc;
        }

        static User Update(User u, Identity_UpdateUser_1 request)
        {
            var r = request.Data.Attributes;
            if (r.Email != null && !Store.IsEmail(r.Email))
            {
                throw Server.Problem(400, "Invalid email", "Please enter a valid email address.");
            }
            if ((r.Password1 != null || r.Password2 != null) && (string.IsNullOrEmpty(r.Password1) || r.Password1 != r.Password2))
            {
                throw Server.Problem(400, "Invalid password", "New Password entered does not match.");
            }
            if (r.Password1 != null && (r.Password1.Length < 8 || !r.Password1.Any(char.IsLetter) || !r.Password1.Any(char.IsDigit)))
            {
                throw Server.Problem(400, "Invalid password", "Passwords need at least 8 characters, with a letter and a number.");
            }
            u.Email = r.Email ?? u.Email;
            u.Password = r.Password1 ?? u.Password;
            return u;
        }

        static Paperless_GetPendingPaperlessEmail_1 Pending(Account a) => new Paperless_GetPendingPaperlessEmail_1 { Data = a.PendingEmails.Select(e => new Paperless_GetPendingPaperlessEmail_Data_1 { Type = "pendingPaperlessEmail", Id = e }).ToList() };

        static Box Box(Call c) => c.Account.Boxes.FirstOrDefault(b => b.Id == c["box"]) ?? throw Server.Problem(404, "Not Found", "There is no such voicemail box.");

        static Voicemail_GetMessages_Data_1 Message(Call c) => Box(c).Messages.FirstOrDefault(m => m.Id == c["msg"]) ?? throw Server.Problem(404, "Not Found", "There is no such message.");

        static Voicemail_GetBoxes_Data_1 BoxData(Box b) => new Voicemail_GetBoxes_Data_1
        {
            Type = "voicemailBox", Id = b.Id,
            Attributes = { PhoneNumber = b.Phone, TotalUnreadVoicemails = b.Messages.Count(m => b.Unread.Contains(m.Id)), VoicemailToEmailEnabled = b.ToEmail, VoicemailKeepAfterEmail = b.Keep }
        };

        static Modem Modem(Call c, string mac) => c.Account.Modem(mac) ?? throw Server.Problem(404, "Not Found", "Internet equipment cannot be found.");

        static IResult Xml<T>(T value)
        {
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
            }
            return Results.Content(text.ToString(), "application/xml");
        }

        static byte[] Mp3(int seconds)
        {
            var frames = (Math.Max(1, seconds) * 1000 + 35) / 36;
            var bytes = new byte[144 * frames];
            for (var n = 0; n < frames; n++)
            {
                new byte[] { 0xFF, 0xFB, 0x18, 0xC4 }.CopyTo(bytes, 144 * n);
            }
            return bytes;
        }
    }
}
