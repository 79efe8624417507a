/*
 * A URLSpan that keeps the base link behavior and link color but draws the text without an
 * underline.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using Xamarin.Essentials;
using Android.Text;
using Android.Content.Res;
using SolraFen.ViewModels;
using Newtonsoft.Json;
using Android.App;
using SolraFen.Services;
using SolraFen.Utilities;
using Android.Text.Style;
using AndroidX.ConstraintLayout.Widget;
using SolraFen.ViewModels.API.Appointments;
using SolraFen.ViewModels.API.SupportChat;
using SolraFen.Models;
using SolraFen.ViewModels.API.Engage;

namespace SolraFen.Droid.Helpers
{
    class UrlSpanNoUnderline : URLSpan
    {
        public UrlSpanNoUnderline(string url) : base(url)
        {

        }

        /// <summary>
        /// The base call applies the link styling, including the underline. Clearing UnderlineText
        /// afterwards removes only the underline.
        /// </summary>
        public override void UpdateDrawState(TextPaint ds)
        {
            base.UpdateDrawState(ds);
            ds.UnderlineText = false;
        }
    }
}
