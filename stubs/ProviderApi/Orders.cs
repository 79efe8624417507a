// Stand-in for the provider's web API (stubs/ProviderApi), not the provider's code: product
// orders (Secure Plus), the scheduler's open slots and the service appointments.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using SolraFen.Models;
using SolraFen.ViewModels.API;
using SolraFen.ViewModels.API.Appointments;
using SolraFen.ViewModels.API.Scheduler;

namespace SolraFen.ProviderApi
{
    /// <summary>
    /// Secure Plus is product "51" on the data service, offered to internet accounts without it.
    /// Appointments take slots from tomorrow on, Sundays excepted.
    /// </summary>
    public static class Orders
    {
        const string SecurePlus = "51";

        public static void Map(WebApplication app, Store store)
        {
            app.On(store, "POST", "/order/v1/order", c =>
            {
                var r = c.Read<ApiDataRequest<CreateOrderRequest>>().data.attributes;
                Server.Mine(c, r.accountNumber.ToString());
                if (string.IsNullOrWhiteSpace(r.orderType))
                {
                    throw Server.Problem(400, "Missing order type", "orderType is required.");
                }
                var order = new Order { Id = store.Next("ORD"), AccountNumber = c.Account.AccountNumber };
                store.Orders[order.Id] = order;
                return new CreateOrderResult { data = { id = order.Id } };
            });
            const string occurrence = "/order/v1/order/{order}/service/{type}/occurrence/{occ}";
            app.On(store, "GET", occurrence, c => new Order_OccuranceResult { data = { id = c["occ"], relationships = { available = { data = Available(c, store) } } } });
            app.On(store, "POST", occurrence + "/relationships/onOrder", c =>
            {
                var order = Find(c, store);
                foreach (var product in c.Read<AddProductRequest>().data)
                {
                    if (!Available(c, store).Any(p => p.id == product.id))
                    {
                        throw Server.Problem(404, "Product not found", "This product no longer exists.");
                    }
                    if (order.Products.Contains(product.id))
                    {
                        throw Server.Problem(409, "Product already on order", "This product is already on the order.");
                    }
                    order.Products.Add(product.id);
                }
                return new AddProductResults { data = order.Products.Select(id => new AddProductRequest_Data { id = id }).ToList() };
            });
            app.On(store, "POST", "/order/v1/order/{order}/pre-commit", c =>
            {
                var order = Open(c, store);
                if (order.Products.Count == 0)
                {
                    throw Server.Problem(400, "Order is empty", "The order has no products.");
                }
                order.PreCommitted = true;
                return new Order_PreCommitResults { data = { id = order.Id } };
            });
            app.On(store, "POST", "/order/v1/order/{order}/commit", c =>
            {
                var order = Open(c, store);
                if (!order.PreCommitted)
                {
                    throw Server.Problem(409, "Order not pre-committed", "The order must be pre-committed first.");
                }
                order.Committed = true;
                c.Account.SecurePlus |= order.Products.Contains(SecurePlus);
                return new Order_CommitResults { data = { id = order.Id } };
            });

            app.On(store, "GET", "/webapiScheduler/v1/schedule/{acct}/available", c =>
            {
                if (!DateTime.TryParseExact(c["filter[startDate]"], "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var start) || !int.TryParse(c["filter[dayCount]"], out var days) || days < 1 || days > 31)
                {
                    throw Server.Problem(400, "Bad filter", "filter[startDate] must be yyyyMMdd and filter[dayCount] 1 to 31.");
                }
                var schedule = new Scheduler_GetAvailableSchedule_1();
                foreach (var day in Enumerable.Range(0, days).Select(n => start.AddDays(n)).Where(Open))
                {
                    schedule.Data.AddRange(store.Windows.Select((w, n) => new Scheduler_GetAvailableSchedule_Data_1 { Id = $"{Store.Date(day, "yyyyMMdd")}-{n + 1}", Attributes = { Date = Store.Date(day, "yyyyMMdd"), Window = w } }));
                }
                return schedule;
            });

            const string scheduled = "/webapiAppointments/v1/appointments/{acct}/scheduled";
            app.On(store, "GET", scheduled, c =>
            {
                var doc = new Appointments_GetScheduled_1();
                foreach (var appointment in c.Account.Appointments)
                {
                    doc.Data.Add(new Appointments_GetScheduled_Data_1
                    {
                        Id = appointment.Id,
                        Attributes = { ProblemCodeDescription = appointment.Problem, AppointmentDate = appointment.Date, CanCancel = appointment.CanCancel, CanReschedule = appointment.CanReschedule, qCode = appointment.QCode, Points = appointment.Points },
                        Relationships = { Schedule = { Data = { Type = "schedule", Id = "S" + appointment.Id } } }
                    });
                    if (c["include"].Contains("schedule"))
                    {
                        doc.Included.Add(new Appointments_GetScheduled_Included_1 { Id = "S" + appointment.Id, Attributes = { Date = appointment.Date, Window = appointment.Window } });
                    }
                }
                return doc;
            });
            app.On(store, "PATCH", scheduled + "/{appt}/relationships/schedule", c =>
            {
                var appointment = Appointment(c, a => a.CanReschedule);
                var request = c.Read<Appointments_SetScheduled_1>();
                var slot = request.Data.Id.Split('-');
                if (slot.Length != 2 || !DateTime.TryParseExact(slot[0], "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day) || !Open(day) || !int.TryParse(slot[1], out var window) || window < 1 || window > store.Windows.Count)
                {
                    throw Server.Problem(400, "Time unavailable", "That time is no longer available. Please select a different time.");
                }
                appointment.Date = Store.Date(day, "yyyy-MM-dd");
                appointment.Window = store.Windows[window - 1];
                return request;
            });
            app.On(store, "DELETE", scheduled + "/{appt}", c =>
            {
                c.Account.Appointments.Remove(Appointment(c, a => a.CanCancel));
                return Results.Text("OK");
            });
        }

        static bool Open(DateTime day) => day > DateTime.Today && day.DayOfWeek != DayOfWeek.Sunday;

        static Appointment Appointment(Call c, Func<Appointment, bool> allowed)
        {
            var appointment = c.Account.Appointments.FirstOrDefault(a => a.Id == c["appt"]) ?? throw Server.Problem(404, "Not Found", "There is no such appointment.");
            return allowed(appointment) ? appointment : throw Server.Problem(409, "Not allowed", "Please call us to change this appointment.");
        }

        static Order Find(Call c, Store store) => store.Orders.GetValueOrDefault(c["order"]) is Order o && o.AccountNumber == c.Account.AccountNumber ? o : throw Server.Problem(404, "Not Found", "There is no such order.");

        static Order Open(Call c, Store store) => Find(c, store) is Order o && !o.Committed ? o : throw Server.Problem(409, "Order already committed", "This order has already been placed.");

        static List<Order_Occurance_Product> Available(Call c, Store store)
        {
            Find(c, store);
            var list = new List<Order_Occurance_Product>();
            if (c["type"] == "data" && c.Account.Modems.Count > 0 && !c.Account.SecurePlus)
            {
                list.Add(new Order_Occurance_Product { id = SecurePlus, meta = store.SecurePlus });
            }
            return list;
        }
    }
}
