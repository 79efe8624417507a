/*
 * Reads all of its content and actions from MainApplication.Shared. The input box is chosen once
 * in OnCreate, by whether DialogInputOKAction is set, while the title, message and button texts
 * are redrawn on each OnResume. OK, Cancel, a tap on the background and Back all go through Close.
 * Close stores the action, lets MainApplication.HideDialog clear Shared and finishes the activity,
 * and the stored action runs from OnDestroy.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;

namespace SolraFen.Droid.Activities
{
    /// <summary>
    /// The app's alert and input dialog, shown over the current screen with the content of
    /// MainApplication.Shared.Dialog*. It never becomes MainApplication.CurrentActivity, so the
    /// screen below keeps receiving results. The chosen action runs once the dialog is gone.
    /// </summary>
    [Activity(Label = "DialogActivity", Theme = "@style/DialogTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DialogActivity : AppCompatActivity
    {
        TextView LblTitle { get; set; }
        TextView LblMessage { get; set; }
        EditText TxtInput { get; set; }
        Button BtnOK { get; set; }
        Button BtnCancel { get; set; }
        View Background { get; set; }

        /// <summary>
        /// Set by Close; run and cleared in OnDestroy.
        /// </summary>
        Action PendingAction { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_dialog);

            LblTitle = FindViewById<TextView>(Resource.Id.dialog_title);
            LblMessage = FindViewById<TextView>(Resource.Id.dialog_message);
            TxtInput = FindViewById<EditText>(Resource.Id.dialog_input);
            BtnOK = FindViewById<Button>(Resource.Id.dialog_actions_confirm_button);
            BtnCancel = FindViewById<Button>(Resource.Id.dialog_actions_cancel_button);
            Background = FindViewById<View>(Resource.Id.dialog_background);

            BtnOK.Click += BtnOK_Click;
            BtnCancel.Click += BtnCancel_Click;
            // Guarded because FindViewById returns null when the view is not in the layout;
            // outside taps then have no handler.
            if (Background != null)
            {
                Background.Click += Background_Click;
            }

            var shared = MainApplication.Shared;
            // A set input callback makes this an input dialog, and BtnOK_Click then ignores
            // DialogOKAction.
            var isInput = shared.DialogInputOKAction != null;

            TxtInput.Visibility = isInput ? ViewStates.Visible : ViewStates.Gone;
            if (isInput)
            {
                TxtInput.Hint = shared.DialogInputPlaceholderText;
                TxtInput.Text = shared.DialogInputDefaultText;
                // Protected input masks the typed characters as a password.
                TxtInput.InputType = shared.DialogInputIsProtected ? (InputTypes.ClassText | InputTypes.TextVariationPassword) : InputTypes.ClassText;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // A display call made while this dialog is open only changes Shared.
            ShowContent();
        }

        void ShowContent()
        {
            var shared = MainApplication.Shared;

            LblTitle.Text = shared.DialogTitle;
            // A blank or whitespace-only title or message is hidden instead of leaving an empty
            // line.
            LblTitle.Visibility = string.IsNullOrWhiteSpace(shared.DialogTitle) ? ViewStates.Gone : ViewStates.Visible;
            LblMessage.Text = shared.DialogMessage;
            LblMessage.Visibility = string.IsNullOrWhiteSpace(shared.DialogMessage) ? ViewStates.Gone : ViewStates.Visible;
            BtnOK.Text = shared.DialogOKButtonText;
            BtnCancel.Text = shared.DialogCancelButtonText;
            BtnCancel.Visibility = shared.DialogShowCancel ? ViewStates.Visible : ViewStates.Gone;
        }

        void BtnOK_Click(object sender, EventArgs e)
        {
            // Both actions are read before Close, because HideDialog resets Shared.
            var inputAction = MainApplication.Shared.DialogInputOKAction;
            var okAction = MainApplication.Shared.DialogOKAction;

            if (inputAction != null)
            {
                // The text is captured now, while the view still exists, so the callback gets what
                // was typed even though it runs after the activity is destroyed.
                var text = TxtInput.Text ?? "";
                Close(() => inputAction(text));
            }
            else
            {
                Close(okAction);
            }
        }

        void BtnCancel_Click(object sender, EventArgs e)
        {
            Close(MainApplication.Shared.DialogCancelAction);
        }

        void Background_Click(object sender, EventArgs e)
        {
            // With DialogCancelOnOutside off, taps on the background are ignored.
            if (MainApplication.Shared.DialogCancelOnOutside)
            {
                Close(MainApplication.Shared.DialogCancelAction);
            }
        }

        public override void OnBackPressed()
        {
            // Back is ignored on a dialog that offers neither a cancel button nor outside
            // dismissal, so an OK-only dialog must be answered.
            if (MainApplication.Shared.DialogCancelOnOutside || MainApplication.Shared.DialogShowCancel)
            {
                Close(MainApplication.Shared.DialogCancelAction);
            }
        }

        // HideDialog resets Shared and finishes this activity; the action waits for OnDestroy, when
        // the screen below is in front again, so a dialog it opens is not lost.
        void Close(Action action)
        {
            PendingAction = action;
            MainApplication.HideDialog();

            // A second tap while the activity is already finishing only replaces PendingAction and
            // does not finish it again.
            if (!IsFinishing)
            {
                Finish();
                // Zero resources turn off the closing animation.
                OverridePendingTransition(0, 0);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // PendingAction is cleared before the invoke, so the action runs at most once.
            var action = PendingAction;
            PendingAction = null;
            action?.Invoke();
        }
    }
}
