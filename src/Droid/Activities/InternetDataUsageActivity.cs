/*
 * Shows one modem's MAC address, its usage for the current month and a chart of usage by month.
 * The modem comes from shared application state. Its bandwidth report is requested on a background
 * task and handled on the UI thread. From one response, the usage rows are filled after a
 * rate-group lookup decides whether the plan is unlimited, and the monthly chart is built
 * directly. Every load starts with those views hidden, and each one is shown only when its data
 * arrives and parses.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Shared;
using SolraFen.ViewModels;
using SolraFen.ViewModels.API;
using SolraFen.ViewModels.API.Envoy;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SolraFen.Droid.Activities
{
    [Activity(Label = "InternetDataUsageActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class InternetDataUsageActivity : BaseActivity
    {
        protected override int LayoutResource { get { return Resource.Layout.activity_internetdatausage; } }
        /// <summary>
        /// Set by GetUnlimited before the usage text is written. While it is false, the quota and
        /// remaining values are shown.
        /// </summary>
        public bool IsUnlimited { get; set; }
        /// <summary>
        /// Replaced in Init by the modem held in shared state.
        /// </summary>
        public SolraFen.ViewModels.API.GetEquipmentResultRecord_1 Modem { get; set; } = new SolraFen.ViewModels.API.GetEquipmentResultRecord_1();
        private TextView MacAddress { get; set; }
        private AppCompatTextView UsedData { get; set; }
        private AppCompatTextView LimitData { get; set; }
        private AppCompatTextView RemainingData { get; set; }
        private AndroidX.ConstraintLayout.Widget.ConstraintLayout DataUsageView { get; set; }
        private AndroidX.ConstraintLayout.Widget.ConstraintLayout LimitView { get; set; }
        private AndroidX.ConstraintLayout.Widget.ConstraintLayout RemainingView { get; set; }
        private AndroidX.ConstraintLayout.Widget.ConstraintLayout MacView { get; set; }
        private AndroidX.ConstraintLayout.Widget.ConstraintLayout MonthlyView { get; set; }
        private OxyPlot.Xamarin.Android.PlotView MonthlyPlot { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetTitle("Internet Service");
            Init();
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            // Re-finds the views and requests the report again each time the user returns.
            Init();
        }

        private void Init()
        {
            // Read first because LoadData uses the modem's MAC address.
            Modem = MainApplication.Shared.Activity_InternetService_SelectedModem;
            MacAddress = FindViewById<TextView>(Resource.Id.textViewMac);
            LimitData = FindViewById<AppCompatTextView>(Resource.Id.textViewLimitData);
            UsedData = FindViewById<AppCompatTextView>(Resource.Id.textViewUsedData);
            RemainingData = FindViewById<AppCompatTextView>(Resource.Id.textViewRemainingData);
            DataUsageView = FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.viewDataUsage);
            LimitView = FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.viewLimitData);
            RemainingView = FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.viewRemainingData);
            MacView = FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.viewMac);
            MonthlyView = FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.viewMonthly);
            MonthlyPlot = FindViewById<OxyPlot.Xamarin.Android.PlotView>(Resource.Id.viewplot);
            LoadData();
        }

        private void LoadData()
        {
            // Hides the chart and usage rows so nothing from a previous load shows while the new
            // request runs.
            MonthlyView.Visibility = Android.Views.ViewStates.Gone;
            ToggleBandwidth(false);
            SetMacAddress();
            GetBandwidthReport();
        }

        private void ToggleBandwidth(bool show)
        {
            LimitView.Visibility = show ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
            DataUsageView.Visibility = show ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
            RemainingView.Visibility = show ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
        }

        public void GetBandwidthReport()
        {
            // The request runs on a thread-pool task and Wait blocks that worker until it returns.
            // Callbacks move to the UI thread before touching views.
            Task.Factory.StartNew(() =>
            {
                InternetSpeedService.OpenVault_GetBandwidth_1(Config.CurrentUserInfo.AccountNumber, Modem.MACAddress, Config.CurrentUserZipCode, response =>
                {
                    this.RunOnUiThread(() => 
                    {
                        // Only a response with results fills the screen. Otherwise the views stay
                        // hidden as LoadData left them.
                        if(response != null && response.Results.Count > 0)
                        {
                            if(response != null && response.Results.Count > 0)
                            {
                                // Usage rows wait on the rate lookup inside GetUnlimited, while
                                // the chart is set at once, so the chart can appear before the
                                // rows.
                                GetUnlimited(Modem.ServiceCode, response);
                                SetMonthlyReport(response);
                            }
                        }
                    });
                }, errors =>
                {
                    // On error everything stays hidden as LoadData left it.
                    this.RunOnUiThread(() => 
                    {
                    });
                }).Wait();

            });
        }

        /// <summary>
        /// Sets IsUnlimited from the user's rate group and then fills the usage rows. With no rate
        /// group, no matching rate id or a failed request, the modem counts as metered.
        /// </summary>
        private void GetUnlimited(string serviceCode, OpenVault_GetBandwidth_1 data)
        {
            // Reset before the lookup so a reload does not keep the value from the last run.
            IsUnlimited = false;
            if (!string.IsNullOrWhiteSpace(Config.CurrentUserRateGroup))
            {
                Task.Factory.StartNew(() =>
                {
                    InternetSpeedService.RateGroups_GetInternetRates_1(Config.CurrentUserRateGroup, "R", response =>
                    {
                        this.RunOnUiThread(() =>
                        {
                            // Rewrites the service code to match rate ids, for example "AB/C+D"
                            // becomes "AB_C-D".
                            var parsedServiceCode = serviceCode.Replace("/", "_").Replace("+", "-");
                            SolraFen.ViewModels.API.Engage.RateGroups_GetInternetRates_Data_1 rateGroup = null;

                            if (response != null && response.Data.Count > 0)
                            {
                                rateGroup = response.Data.Where(x => x.Id == parsedServiceCode).FirstOrDefault();

                                // With no matching rate id, IsUnlimited stays false.
                                if(rateGroup != null)
                                    IsUnlimited = rateGroup.Attributes.Unlimited == 1;
                            }

                            // Runs after IsUnlimited is settled so the limit and remaining text
                            // use it.
                            SetBandwidthReport(data);
                        });
                    }, errors =>
                    {
                        // On error the usage still shows, as metered.
                        this.RunOnUiThread(() => SetBandwidthReport(data));
                    }).Wait();
                });
            }
            else
                SetBandwidthReport(data);
        }

        private void SetBandwidthReport(OpenVault_GetBandwidth_1 data)
        {
            try
            {
                ViewModels.API.Envoy.OpenVault_GetBandwidth_Usage_1 currentMonth = null;
                // Scans every result. A Period that parses and falls in the current calendar
                // month, with the year not compared, becomes currentMonth, and later matches
                // overwrite earlier ones.
                data.Results.ForEach(x =>
                {
                    DateTime month = DateTime.Now;
                    if (DateTime.TryParse(x.Period, out month) && DateTime.Now.Month == month.Month)
                        currentMonth = x;
                });
                if (currentMonth != null)
                {
                    SetBandwidthText(currentMonth);
                }
                else
                {
                    // With no row for this month the usage rows stay hidden.
                    ToggleBandwidth(false);
                }
            }
            catch (Exception ex)
            {
                // Any exception while reading the results also leaves the rows hidden.
                ToggleBandwidth(false);
            }
        }

        private void SetMacAddress()
        {
            try
            {
                // Splits the first twelve characters into six pairs joined by colons, so
                // "001122AABBCC" becomes "00:11:22:AA:BB:CC". A shorter or null value throws and
                // the label is blanked.
                var macAddress = string.Join(":", Enumerable.Range(0, 6).Select(i => Modem.MACAddress.Substring(i * 2, 2)));
                MacAddress.Text = macAddress;
            }
            catch (Exception)
            {
                MacAddress.Text = "";
            }
        }

        private void SetBandwidthText(ViewModels.API.Envoy.OpenVault_GetBandwidth_Usage_1 data)
        {
            UsedData.Text = data.TotalOctetsTxt;
            // On an unlimited plan both the limit and remaining rows read "Unlimited" in place of
            // the report values.
            LimitData.Text = !IsUnlimited ? data.QuotaTxt : "Unlimited";
            RemainingData.Text = !IsUnlimited ? data.RemainingTxt : "Unlimited";
            ToggleBandwidth(true);
        }

        private void SetMonthlyReport(OpenVault_GetBandwidth_1 data)
        {
            try
            {
                var bandwidth = data.Results;

                // The legend sits below the plot, and both series have empty titles.
                var tmpPlot = new OxyPlot.PlotModel
                {
                    LegendPlacement = OxyPlot.LegendPlacement.Outside,
                    LegendPosition = OxyPlot.LegendPosition.BottomCenter,
                    LegendOrientation = OxyPlot.LegendOrientation.Horizontal,
                    LegendBorderThickness = 0,
                    PlotAreaBorderColor = OxyPlot.OxyColors.Transparent
                };

                // Both series are stacked, so each month's column shows download and upload
                // together with a height equal to their sum.
                var downloadSeries = new OxyPlot.Series.ColumnSeries
                {
                    Title = "",
                    StrokeColor = OxyPlot.OxyColor.Parse("#007AE1"),
                    FillColor = OxyPlot.OxyColor.Parse("#007AE1"),
                    StrokeThickness = 1,
                    FontSize = 8,
                    IsStacked = true
                };

                var uploadSeries = new OxyPlot.Series.ColumnSeries
                {
                    Title = "",
                    StrokeColor = OxyPlot.OxyColor.Parse("#FFA64D"),
                    FillColor = OxyPlot.OxyColor.Parse("#FFA64D"),
                    StrokeThickness = 1,
                    FontSize = 8,
                    IsStacked = true
                };


                var downloadColumnItems = new List<OxyPlot.Series.ColumnItem>();
                var uploadColumnItems = new List<OxyPlot.Series.ColumnItem>();

                var dateLabels = new OxyPlot.Axes.CategoryAxis
                {
                    Position = OxyPlot.Axes.AxisPosition.Bottom,
                    IsZoomEnabled = false,
                    IsPanEnabled = false,
                };

                // Only entries whose Period parses add a label and one item to each series, which
                // keeps the three lists aligned by index.
                foreach (var item in bandwidth)
                {
                    DateTime parsedDate = DateTime.Now;
                    if(DateTime.TryParse(item.Period, out parsedDate))
                    {
                        dateLabels.Labels.Add(parsedDate.ToString("MMM"));
                        // The octet count is parsed as a long, turned into GB text by ToSize and
                        // parsed back to a double. Non-numeric text throws and hides the chart.
                        downloadColumnItems.Add(
                            new OxyPlot.Series.ColumnItem
                            {
                                Value = double.Parse(long.Parse(item.TotalDnOctets).ToSize(Extensions.SizeUnits.GB, 1))
                            });
                        uploadColumnItems.Add(
                            new OxyPlot.Series.ColumnItem
                            {
                                Value = double.Parse(long.Parse(item.TotalUpOctets).ToSize(Extensions.SizeUnits.GB, 1))
                            });
                    }
                }

                downloadSeries.Items.AddRange(downloadColumnItems);
                uploadSeries.Items.AddRange(uploadColumnItems);

                // The value axis starts at zero with 6% headroom at the top, labels values through
                // MonthlyValueAxisLabelFormatter and ignores zoom and pan.
                var valueAxis = new OxyPlot.Axes.LinearAxis
                {
                    Position = OxyPlot.Axes.AxisPosition.Left,
                    MinimumPadding = 0,
                    MaximumPadding = 0.06,
                    AbsoluteMinimum = 0,
                    LabelFormatter = MonthlyValueAxisLabelFormatter,
                    IsZoomEnabled = false,
                    IsPanEnabled = false,
                    IntervalLength = 30,
                };

                tmpPlot.Series.Add(downloadSeries);
                tmpPlot.Series.Add(uploadSeries);
                tmpPlot.Axes.Add(dateLabels);
                tmpPlot.Axes.Add(valueAxis);

                // The model is assigned even when it is empty; the visibility check below decides
                // whether it is seen.
                this.MonthlyPlot.Model = tmpPlot;

                if(downloadSeries.Items.Count > 0)
                {
                    MonthlyView.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    MonthlyView.Visibility = Android.Views.ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                MonthlyView.Visibility = Android.Views.ViewStates.Gone;
            }

        }

        /// <summary>
        /// Appends " GB" to the default number text, for example 12.5 becomes "12.5 GB".
        /// </summary>
        private static string MonthlyValueAxisLabelFormatter(double input)
        {
            return input.ToString() + " GB";
        }
    }
}
