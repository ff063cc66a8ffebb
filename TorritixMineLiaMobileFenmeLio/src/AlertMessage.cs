/*
 * Shows a modal dialog with a title, a message and one close button, built from the AlertMessage
 * layout. Create builds the fragment, makes it non-cancelable with the full-screen theme, and
 * stores the title and message in properties. OnCreateDialog removes the window title and
 * background, and OnCreateView then copies the properties into the views. Properties must be set
 * before the view is created, because later changes are not pushed to the views.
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
    public class AlertMessage : BaseDialogFragment
    {
        public String Message { get; set; }
        public String Title { get; set; }
        public String OkButtonText { get; set; }

        public AlertMessage(FragmentActivity context) 
            : base(context)
        {
        }

        public static AlertMessage Create(FragmentActivity context, string title, string message)
        {
            var dialog = new AlertMessage(context);
            dialog.SetDialogStyle();

            dialog.Title = title;
            dialog.Message = message;
      
            return dialog;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.AlertMessage, container, false);

            var tvTitle = (TextView)view.FindViewById(Resource.Id.tv_title);
            var tvMessage = (TextView)view.FindViewById(Resource.Id.tv_message);
            var btnOK = (Button)view.FindViewById(Resource.Id.btn_close);


            // Pressing the button is the only way to close the dialog, since SetDialogStyle turns
            // off cancelling by the back button or an outside touch.
            btnOK.Click += (sender, e) => 
            {
                Dismiss(); 
            };

            // When OkButtonText is null or empty, the button keeps the label from the layout.
            if (!String.IsNullOrEmpty(OkButtonText))
            {
                btnOK.Text = OkButtonText;
            }


            tvTitle.Text = Title;
            tvMessage.Text = Message;

            return view;
        }

        private void SetDialogStyle()
        {
            Cancelable = false;
            SetStyle((int)Android.App.DialogFragmentStyle.Normal, Android.Resource.Style.Theme);
        }


        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);
            // This runs in OnCreateDialog, before the dialog's content is set, so the title bar
            // can still be removed. The transparent background lets the layout's own shape show.
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            return dialog;
        }
    }
}
