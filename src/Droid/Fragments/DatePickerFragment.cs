/*
 * Shows a DatePickerDialog opened at the given date, with optional lower and upper bounds, and
 * passes the picked day to a callback. NewInstance keeps these values in properties.
 * OnCreateDialog shifts the month to the dialog's scale and turns the bounds into local epoch
 * milliseconds. OnDateSet shifts the month back.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;

namespace SolraFen.Droid.Fragments
{
    /// <summary>
    /// A date picker dialog opened on a given date, limited to a range; the picked date goes to the
    /// callback.
    /// </summary>
    public class DatePickerFragment : DialogFragment, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// Works out to "X:DATEPICKERFRAGMENT".
        /// </summary>
        public static readonly string TAG = "X:" + typeof(DatePickerFragment).Name.ToUpper();

        DateTime DefaultDate { get; set; } = DateTime.Now;
        DateTime? MinDate { get; set; }
        DateTime? MaxDate { get; set; }
        /// <summary>
        /// A no-op default lets OnDateSet call it without a null check; NewInstance also swaps a
        /// null callback for a no-op.
        /// </summary>
        Action<DateTime> DateSelected { get; set; } = delegate { };

        public static DatePickerFragment NewInstance(DateTime? defaultDate, DateTime? minDate, DateTime? maxDate, Action<DateTime> onDateSelected)
        {
            return new DatePickerFragment
            {
                DefaultDate = defaultDate ?? DateTime.Now,
                MinDate = minDate,
                MaxDate = maxDate,
                DateSelected = onDateSelected ?? delegate { }
            };
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // DatePickerDialog months run 0 to 11.
            var dialog = new DatePickerDialog(Activity, this, DefaultDate.Year, DefaultDate.Month - 1, DefaultDate.Day);

            if (MinDate.HasValue)
            {
                // The bound is midnight at the start of the minimum day, so that day can be
                // picked.
                dialog.DatePicker.MinDate = ToUnixMilliseconds(MinDate.Value.Date);
            }

            if (MaxDate.HasValue)
            {
                // A maximum day D becomes D at 23:59:59.999 local time, so D itself stays
                // pickable.
                dialog.DatePicker.MaxDate = ToUnixMilliseconds(MaxDate.Value.Date.AddDays(1).AddMilliseconds(-1));
            }

            return dialog;
        }

        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            // The dialog's month 0 is January, so adding 1 gives the DateTime month.
            DateSelected(new DateTime(year, month + 1, dayOfMonth));
        }

        static long ToUnixMilliseconds(DateTime date)
        {
            // Marking the date as local makes DateTimeOffset apply the device's UTC offset before
            // the conversion.
            return new DateTimeOffset(DateTime.SpecifyKind(date, DateTimeKind.Local)).ToUnixTimeMilliseconds();
        }
    }
}
