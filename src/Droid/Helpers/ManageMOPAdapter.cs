/*
 * Shows the account's stored payment methods in a RecyclerView and lets the user change a card's
 * expiry or remove a method from its row. The rows come from the RecordIdSequence of a single
 * GetMOPResult_1, whose AutoPay fields mark the method used for automatic payment. That row hides
 * its remove button and shows a label instead. Choosing a month or year in a row's spinners calls
 * PaymentService, and removing calls MOPService after a confirm dialog. Both calls run in a
 * background task and hand their replies to the UI thread, where success reloads the list through
 * ManageMOPActivity.LoadMOP.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using SolraFen.Droid.Activities;
using SolraFen.Models;
using SolraFen.Services;
using SolraFen.Utilities;
using SolraFen.ViewModels.API;
using Xamarin.Essentials;

namespace SolraFen.Droid.Helpers
{
    public class ManageMOPAdapter : RecyclerView.Adapter
    {

        /// <summary>
        /// A single result object, not a list. Rows index into its RecordIdSequence, and its
        /// AutoPay fields are compared against every row.
        /// </summary>
        GetMOPResult_1 DataSet;
        OnItemClickListener ClickListener;

        public ManageMOPAdapter(GetMOPResult_1 myDataSet, OnItemClickListener listener)
        {
            DataSet = myDataSet;
            ClickListener = listener;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.manage_mop_layout, parent, false);

            var vh = new ViewHolder(itemView);

            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as ViewHolder;
            // Every X is removed after upper-casing, so a lower-case x goes too. For example, a
            // MOPNUMBER of "xxxx1234" with the nickname "Card" shows "Card ending in 1234".
            vh.MOP = DataSet.RecordIdSequence[position];
            vh.PaymentMethod.Text = vh.MOP.NICKNAME + " ending in " + vh.MOP.MOPNUMBER.ToUpper().Replace("X", "");

            // A record without a date that parses gets no spinners; the else branch hides the
            // expiry block instead, and a row reused for a dated record shows it again.
            var expDate = Date.GetDateTimeNullable(vh.MOP.EXPIREDATE);
            if(expDate.HasValue)
            {
                vh.ExpDateView.Visibility = ViewStates.Visible;
                // Clears the rounded-border background that is used when the expiry block is
                // hidden, then anchors the remove area below the expiry block.
                vh.RemoveView.SetBackgroundResource(0);
                ((RelativeLayout.LayoutParams)vh.RemoveView.LayoutParameters).AddRule(LayoutRules.Below, Resource.Id.rlExpDateView);
                // New month and year adapters are built on each bind of a dated record, so a
                // reused row does not keep the choices from its previous record.
                var adapter = ArrayAdapter.CreateFromResource(vh.ItemView.Context, Resource.Array.expMonths, Android.Resource.Layout.SimpleSpinnerItem);
                adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                vh.ExpMonthSpinner.Adapter = adapter;

                // The year choices show the Value of each pair from GetTwoDigitYears(10). The Key
                // of the same pair is what ExpYearView_ItemSelected compares and sends.
                var adapterY = new ArrayAdapter(vh.ItemView.Context, Resource.Layout.spinner_item_layout, Date.GetTwoDigitYears(10).Select(x => { return x.Value; }).ToList());
                adapterY.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                vh.ExpYearSpinner.Adapter = adapterY;

                // Setting the selection can raise ItemSelected. The handlers compare the choice
                // against the stored date and send an update only when the month or year differs.
                SetExpMonthSelection(vh.ExpMonthSpinner, expDate.Value);
                SetExpYearSelection(vh.ExpYearSpinner, expDate.Value);
            }
            else
            {
                vh.ExpDateView.Visibility = ViewStates.Gone;
                // Without the expiry block, the remove area takes the rounded bottom border and is
                // anchored below view79. RemoveRule first drops the anchor to the expiry block
                // that the other branch may have set on this reused row.
                vh.RemoveView.SetBackgroundResource(Resource.Drawable.round_bottom_border);
                var lp = (RelativeLayout.LayoutParams)vh.RemoveView.LayoutParameters;
                lp.RemoveRule(LayoutRules.Below);
                lp.AddRule(LayoutRules.Below, Resource.Id.view79);
            }

            // A method counts as the autopay one only when its recurring code, sequence and number
            // all match. Such a row offers no remove button.
            if (DataSet.AutoPayMOP == vh.MOP.MOP_RECUR && DataSet.AutoPayMOPSeq == vh.MOP.SEQ_RECUR && DataSet.AutoPayMOPNumber == vh.MOP.MOPNUMBER)
            {
                vh.LblRemoveAutoPay.Visibility = ViewStates.Visible;
                vh.RemoveButton.Visibility = ViewStates.Gone;
            }
            else
            {
                vh.LblRemoveAutoPay.Visibility = ViewStates.Gone;
                vh.RemoveButton.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Selects the entry whose text equals the two-digit month; for example, a March date
        /// matches "03". If several entries match, the last one wins. If none match, the spinner
        /// keeps its current selection.
        /// </summary>
        private void SetExpMonthSelection(Spinner spin, DateTime expDate)
        {
            for (int i = 0; i < spin.Adapter.Count; i++)
            {
                if(spin.Adapter.GetItem(i).ToString().Equals(expDate.ToString("MM")))
                {
                    spin.SetSelection(i);
                }
            }
        }

        /// <summary>
        /// Compares against the four-digit year, so a match is found only when the year list shows
        /// four-digit text.
        /// </summary>
        private void SetExpYearSelection(Spinner spin, DateTime expDate)
        {
            for (int i = 0; i < spin.Adapter.Count; i++)
            {
                if (spin.Adapter.GetItem(i).ToString().Equals(expDate.ToString("yyyy")))
                {
                    spin.SetSelection(i);
                }
            }
        }

        public override int ItemCount
        {
                get
                {
                // There are zero rows when either the result or its record list is missing.
                if (DataSet == null || DataSet.RecordIdSequence == null)
                {
                    return 0;
                }

                return DataSet.RecordIdSequence.Count();
                }
        }

        public class ViewHolder : RecyclerView.ViewHolder
        {
            public GetMOPResultRecord_1 MOP { get; set; }
            public TextView PaymentMethod { get; set; }
            public AndroidX.ConstraintLayout.Widget.ConstraintLayout RemoveView { get; set; }
            public AndroidX.ConstraintLayout.Widget.ConstraintLayout RemoveButton { get; set; }
            public RelativeLayout ExpDateView { get; set; }
            public Spinner ExpMonthSpinner { get; set; }
            public Spinner ExpYearSpinner { get; set; }
            public TextView LblRemoveAutoPay { get; set; }

            public ViewHolder(View itemView) : base(itemView)
            {
                LblRemoveAutoPay = itemView.FindViewById<TextView>(Resource.Id.lblRemoveAutoPay);
                PaymentMethod = itemView.FindViewById<TextView>(Resource.Id.tvPaymentMethod);
                ExpDateView = itemView.FindViewById<RelativeLayout>(Resource.Id.rlExpDateView);
                ExpMonthSpinner = itemView.FindViewById<Spinner>(Resource.Id.expMonth);
                // The spinner handlers are attached once per holder and read whatever MOP is bound
                // when they fire.
                ExpMonthSpinner.ItemSelected += ExpMonthView_ItemSelected;
                ExpYearSpinner = itemView.FindViewById<Spinner>(Resource.Id.expYear);
                ExpYearSpinner.ItemSelected += ExpYearView_ItemSelected;
                // RemoveView, the area repositioned in OnBindViewHolder, and RemoveButton, the
                // area that takes the click, come from separate IDs.
                RemoveView = itemView.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.ConstraintLayout11);
                RemoveButton = itemView.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.constraintLayout11);
                RemoveButton.Click += RemoveButton_Click;
            }

            private void ExpMonthView_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
            {
                // The stored date is read again on every selection, so the handler can tell a real
                // change from the selection made during binding.
                var expDate = Date.GetDateTime(MOP.EXPIREDATE);

                // The year spinner's current text is parsed as a whole year; the "yy" format below
                // keeps only its last two digits.
                var year = new DateTime(Input.GetSafeInteger(ExpYearSpinner.SelectedItem.ToString()), 1, 1);

                // The month text is taken from the expMonths array at the chosen position, the
                // same array that fills the spinner.
                var expMonth = ItemView.Context.Resources.GetStringArray(Resource.Array.expMonths).ToList()[e.Position];

                if (expDate.ToString("MM") != expMonth)
                {
                    // Sent as the month text followed by the two-digit year, matching the form
                    // ExpYearView_ItemSelected builds.
                    UpdateMOP(expMonth + year.ToString("yy"));
                }
            }

            private void ExpYearView_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
            {
                var expDate = Date.GetDateTime(MOP.EXPIREDATE);

                // The chosen item's TextView is overwritten with the pair's Key, so the closed
                // spinner shows the short form while the list items were built from Value.
                var twoDigitYear = e.View.FindViewById<TextView>(Resource.Id.spinnerMonth);

                var yearObject = Date.GetTwoDigitYears(10)[e.Position];

                twoDigitYear.Text = yearObject.Key;

                // Compared against the stored date's two-digit year. The month part of the new
                // value is the month spinner's current text.
                if(expDate.ToString("yy") != yearObject.Key)
                {
                    UpdateMOP(ExpMonthSpinner.SelectedItem.ToString() + yearObject.Key);
                }
            }

            private void RemoveButton_Click(object sender, EventArgs e)
            {
                RemoveMOP();
            }

            /// <summary>
            /// Sends the change in the background; on a reply that is not "false", the list reloads
            /// only if ManageMOPActivity is still the current screen. A refusal or failure is shown
            /// in a dialog.
            /// </summary>
            private void UpdateMOP(string expDate)
            {
                // The change is keyed by MOP_1T, SEQ_1T and MOPNUMBER, not by the _RECUR fields
                // that the autopay check in binding uses.
                var request = new ApiRequest<ChangeCCRequest_2>();
                request.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
                request.input.MOPCode = MOP.MOP_1T;
                request.input.MOPSeq = MOP.SEQ_1T;
                request.input.MOPAccountNumber = MOP.MOPNUMBER;
                request.input.ExpirationDate = expDate;

                // The task blocks on Wait() until the service call finishes. The callbacks are not
                // on the UI thread, so each one posts back through RunOnUiThread. A null response
                // with no error shows nothing at all.
                Task.Factory.StartNew(() =>
                {
                    PaymentService.Payment_ChangeCC_2(request, (response) =>
                    {
                        ((Activity)ItemView.Context).RunOnUiThread(() =>
                        {
                            // ReturnStatus is compared without regard to case, so "FALSE" also
                            // counts as a refusal, and any other status is treated as success.
                            if (response != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.CurrentCultureIgnoreCase) && MainApplication.CurrentActivity.GetType() == typeof(ManageMOPActivity))
                            {
                                ((ManageMOPActivity)MainApplication.CurrentActivity).LoadMOP();
                            }
                            else if (response != null && response.Output.Result.ReturnStatus.Equals("false", StringComparison.CurrentCultureIgnoreCase))
                            {
                                MainApplication.DisplayOKDialog("Save Error", response.Output.Result.ReturnMessage, (Activity)ItemView.Context);
                            }
                        });
                    }, (error) =>
                    {
                        ((Activity)ItemView.Context).RunOnUiThread(() =>
                        {
                            MainApplication.DisplayOKDialog("Save Error", error, (Activity)ItemView.Context);
                        });
                    }).Wait();
                });
            }

            /// <summary>
            /// The status "I" is sent only after the user confirms in the dialog; the list then
            /// reloads, or the error shows, the same way it does after an update.
            /// </summary>
            private void RemoveMOP()
                        {
                            // The request is built before confirmation and captures the MOP bound
                            // to this row at the time of the tap. The dialog's callback then sends
                            // that same request.
                            var req = new ApiRequest<SetMOPStatusRequest_1>();
                            req.input.AccountNumber = MainApplication.CurrentUserInfo.AccountNumber;
                            req.input.MOPNumber = MOP.MOPNUMBER;
                            req.input.Status = "I";
                            req.input.ID = MOP.ID;

                            // Only the callback passed here sends the request. The dialog itself
                            // is shown on MainApplication.CurrentActivity.
                            MainApplication.DisplayOKDialog("Confirm", "Are you sure you want to remove this payment method?", MainApplication.CurrentActivity, () =>
                            {
								System.Threading.Tasks.Task.Factory.StartNew(() =>
				{
					MOPService.Payment_SetMOPStatus_1(req, (response) =>
					{
						((Activity)ItemView.Context).RunOnUiThread(() =>
						{
							if (response != null && !response.Output.Result.ReturnStatus.Equals("false", StringComparison.CurrentCultureIgnoreCase) && MainApplication.CurrentActivity.GetType() == typeof(ManageMOPActivity))
							{
								((ManageMOPActivity)MainApplication.CurrentActivity).LoadMOP();
							}
							else if (response != null && response.Output.Result.ReturnStatus.Equals("false", StringComparison.CurrentCultureIgnoreCase))
							{
								// Unlike UpdateMOP, the dialogs here attach to
								// MainApplication.CurrentActivity rather than the row's own
								// context.
								MainApplication.DisplayOKDialog("Save Error", response.Output.Result.ReturnMessage, MainApplication.CurrentActivity);
							}
						});
					}, (error) =>
					{
						((Activity)ItemView.Context).RunOnUiThread(() =>
						{
							MainApplication.DisplayOKDialog("Save Error", error, MainApplication.CurrentActivity);
						});
					}).Wait();
				});
			});
		}
	}

        /// <summary>
        /// The listener type the constructor accepts and keeps in ClickListener. Rows in this
        /// adapter act through their own button and spinner handlers.
        /// </summary>
        public interface OnItemClickListener
        {
            void OnClick(View view, int position);
        }
	}
}
