/*
 * Asks the user to confirm or cancel, showing a message, an optional footer and two buttons from
 * the ConfirmationDialog layout. Create sets the localized cancel label and makes the dialog
 * non-cancelable, so only the buttons close it. Callers then fill Message, OkButtonText,
 * FooterText and the two actions before it is shown. Each button runs its action when one is set
 * and then dismisses the dialog. Message and the OK label survive recreation through the
 * saved-instance bundle. The actions, footer and cancel label are held only in memory.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using System;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class ConfirmDialog : BaseDialogFragment
    {
        public Action ConfirmAction { get; set; }
        public Action CancelAction { get; set; }
        public string Message { get; set; }
        public string FooterText { get; set; }
        public string OkButtonText { get; set; }
        public string CancelButtonText { get; set; }

        /// <summary>
        /// The cancel label defaults to the global Cancel string. Callers may overwrite
        /// CancelButtonText afterwards, as long as they do it before the view is created.
        /// </summary>
        public static ConfirmDialog Create(FragmentActivity context)
        {
            var dialog = new ConfirmDialog(context);
            dialog.CancelButtonText = context.GetString(Resource.String.global_Cancel);
            dialog.SetDialogStyle();
            return dialog;
        }

        public ConfirmDialog(FragmentActivity context)
            : base(context)
        {
        }

        /// <summary>
        /// Fragments that the system recreates are built through a public parameterless
        /// constructor. Such an instance has no actions, footer or cancel label, only what
        /// OnViewStateRestored puts back.
        /// </summary>
        public ConfirmDialog()
        {
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Only these two values are saved, and the keys must match those read in
            // OnViewStateRestored.
            outState.PutString("message", Message);
            outState.PutString("okButtonText", OkButtonText);
        }

        /// <summary>
        /// This runs after OnCreateView. On a recreated instance the new views were filled from
        /// empty properties, so they are overwritten here with the restored text.
        /// </summary>
        public override void OnViewStateRestored(Bundle savedInstanceState)
        {
            base.OnViewStateRestored(savedInstanceState);
            if (savedInstanceState != null)
            {
                if (savedInstanceState.ContainsKey("message"))
                {
                    Message = savedInstanceState.GetString("message");
                    View.SetItemText(Resource.Id.tv_message, Message);
                }
                if (savedInstanceState.ContainsKey("okButtonText"))
                {
                    OkButtonText = savedInstanceState.GetString("okButtonText");
                    View.SetItemText(Resource.Id.btn_ok, OkButtonText);
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ConfirmationDialog, container, false);
            var okButton = view.FindViewById<Button>(Resource.Id.btn_ok);
            view.FindViewById<TextView>(Resource.Id.tv_message).Text = Message;
            var footerText = view.FindViewById<TextView>(Resource.Id.tv_footer);
            // A null or empty footer sets the TextView to Gone, so it takes no space in the
            // layout.
            if (String.IsNullOrEmpty(FooterText))
            {
                footerText.Visibility = ViewStates.Gone;
            }
            else
            {
                footerText.Text = FooterText;
            }

            okButton.Text = OkButtonText;
            // The confirm action runs before Dismiss, so an exception thrown by it skips the
            // dismiss.
            okButton.Click += (sender, e) =>
            {
                if (ConfirmAction != null)
                {
                    ConfirmAction();
                }
                Dismiss();
            };

            var cancelButton = view.FindViewById<Button>(Resource.Id.btn_cancel);
            cancelButton.Click += (sender, e) =>
            {
                if (CancelAction != null)
                {
                    CancelAction();
                }
                Dismiss();
            };
            cancelButton.Text = CancelButtonText;

            return view;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            return dialog;
        }

        private void SetDialogStyle()
        {
            // With Cancelable false, the back button and outside taps do nothing, so one of the
            // two buttons must be pressed.
            Cancelable = false;
            SetStyle((int)Android.App.DialogFragmentStyle.Normal, Android.Resource.Style.Theme);
        }
    }
}
