/*
 * Hosts the support chat web page in a WebView with JavaScript enabled, and lets the page upload
 * files. When the page asks for a file, PELVITIXChromeClient passes the WebView's callback to a
 * lambda in the activity. The lambda stores the callback in filePathCallback and opens a system
 * chooser limited to PDF, PNG, JPEG, GIF and plain-text files. OnActivityResult then passes the
 * chosen result back through the stored callback and clears it, so each request is answered once.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using Java.Lang;
using System;

namespace SolraFen.Droid.Activities
{
    [Activity(Label = "SupportChatActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SupportChatActivity : BaseActivity
    {
        /// <summary>
        /// Request code shared by StartActivityForResult and OnActivityResult, used to recognise
        /// the chooser's result among other activity results.
        /// </summary>
        static int FILECHOOSER_RESULTCODE = 1;
        /// <summary>
        /// Holds the WebView's callback from the moment the chooser opens until OnActivityResult
        /// answers it.
        /// </summary>
        IValueCallback filePathCallback;

        protected override int LayoutResource => Resource.Layout.activity_supportchat;

        WebView SupportChatWebview;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetTitle("Support Chat");

            MainApplication.SessionTimer.Dispose();

            var chromeClient = new PELVITIXChromeClient((uploadMsg, acceptType, capture) =>
            {
                this.filePathCallback = uploadMsg;
                var i = new Intent(Intent.ActionGetContent);
                i.AddCategory(Intent.CategoryOpenable);
                i.SetType("*/*");
                string[] mimeTypes = { "application/pdf", "image/png", "image/jpeg", "image/gif", "text/plain" };
                i.PutExtra(Intent.ExtraMimeTypes, mimeTypes);
                this.StartActivityForResult(Intent.CreateChooser(i, "File Chooser"), FILECHOOSER_RESULTCODE);
            });

            SupportChatWebview = FindViewById<WebView>(Resource.Id.wbvSupportChat);
            // A plain WebViewClient keeps page navigation inside this WebView instead of handing
            // links to an external browser.
            SupportChatWebview.SetWebViewClient(new WebViewClient());
            SupportChatWebview.SetWebChromeClient(chromeClient);
            SupportChatWebview.Settings.JavaScriptEnabled = true;
            SupportChatWebview.LoadUrl("https://support.example/chat");
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent intent)
        {
            if (requestCode == FILECHOOSER_RESULTCODE)
            {
                // WebChromeClient.FileChooserParams.ParseResult exists only from Lollipop (API 21)
                // on, hence the version check.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                {
                    try
                    {
                        // ParseResult turns the result code and the returned intent into the URI
                        // array the WebView expects, and clearing the field afterwards stops a
                        // stale callback from being reused.
                        filePathCallback.OnReceiveValue(WebChromeClient.FileChooserParams.ParseResult((int)resultCode, intent));
                        filePathCallback = null;
                    }
                    catch(System.Exception e)
                    {
                        
                    }
                }
            }
        }
    }
    /// <summary>
    /// Chrome client that forwards the WebView's file-chooser requests to the delegate supplied by
    /// the activity.
    /// </summary>
    class PELVITIXChromeClient : WebChromeClient
    {
        Action<IValueCallback, Java.Lang.String, Java.Lang.String> callback;
        public PELVITIXChromeClient(Action<IValueCallback, Java.Lang.String, Java.Lang.String> callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// Returning true tells the WebView that this client has taken the request and will answer
        /// filePathCallback later. The accept-type and capture arguments are passed as null.
        /// </summary>
        public override bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams)
        {
            try
            {
                callback(filePathCallback, null, null);

            }
            catch(System.Exception e)
            {
            }

            return true;
        }
    }
}
