// Stand-in for Mono.Android's Android.Media (MediaPlayer) and Android.Webkit (WebView): they
// keep what they were given (the file, the page address) and track play position by the clock.
using System;
using System.Diagnostics;
using Android.Content;
using Android.Views;

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        readonly Stopwatch clock = new Stopwatch();
        int position;

        MediaPlayer(Android.Net.Uri uri, int duration)
        {
            Uri = uri;
            Duration = duration;
        }

        public Android.Net.Uri Uri { get; }

        /// <summary>Length in ms, from the file size at the bit rate of its first MPEG audio layer III frame.</summary>
        public int Duration { get; }

        public bool IsPlaying => clock.IsRunning && CurrentPosition < Duration;

        public int CurrentPosition => Math.Min(Duration, position + (int)clock.ElapsedMilliseconds);

        public static MediaPlayer Create(Context context, Android.Net.Uri uri)
        {
            var path = uri.ToString();
            var bytes = System.IO.File.Exists(path) ? System.IO.File.ReadAllBytes(path) : new byte[0];
            // Bit rates in kbit/s by index: MPEG-1, then MPEG-2 and 2.5.
            var rates = bytes.Length > 2 && (bytes[1] & 0x08) != 0 ? new[] { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 } : new[] { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 };
            var kbits = bytes.Length > 2 ? rates[Math.Min(14, bytes[2] >> 4)] : 0;
            return new MediaPlayer(uri, kbits == 0 ? 0 : (int)(bytes.LongLength * 8 / kbits));
        }

        public void Start()
        {
            clock.Start();
        }

        public void Pause()
        {
            position = CurrentPosition;
            clock.Reset();
        }

        public void Stop()
        {
            Pause();
        }

        public void Release()
        {
            Pause();
        }

        public void SeekTo(int msec)
        {
            position = Math.Max(0, Math.Min(Duration, msec));
            if (clock.IsRunning)
            {
                clock.Restart();
            }
        }
    }
}

namespace Android.Webkit
{
    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams) => false;

        public abstract class FileChooserParams : Java.Lang.Object
        {
            /// <summary>The picked file's address, or null when the chooser was cancelled.</summary>
            public static Java.Lang.Object ParseResult(int resultCode, Intent data) => resultCode == (int)Android.App.Result.Ok ? data?.Data : null;
        }
    }

    public class WebView : ViewGroup
    {
        public WebView(Context context) : base(context)
        {
        }

        public string Url { get; private set; }

        public WebSettings Settings { get; } = new WebSettings();

        public WebViewClient WebViewClient { get; private set; }

        public WebChromeClient WebChromeClient { get; private set; }

        public void SetWebViewClient(WebViewClient client)
        {
            WebViewClient = client;
        }

        public void SetWebChromeClient(WebChromeClient client)
        {
            WebChromeClient = client;
        }

        /// <summary>The page last given as markup rather than an address.</summary>
        public string Data { get; private set; }

        public void LoadUrl(string url)
        {
            Url = url;
        }

        public void LoadData(string data, string mimeType, string encoding)
        {
            Url = null;
            Data = data;
        }
    }
}
