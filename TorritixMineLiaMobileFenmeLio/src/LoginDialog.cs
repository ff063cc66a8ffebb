/*
 * Shows a modal login dialog that cannot be cancelled and collects an email and password, then
 * logs in through the view model. On submit it validates the input locally before it calls the
 * asynchronous login. On success it shows a status message, refreshes the options menu and the
 * back stack, and pops itself through AppRouter. On failure it shows an error. On devices that are
 * not phones it repositions its containers and close button for each orientation, both at creation
 * and on configuration changes. It detaches its handlers in OnDestroy.
 */
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Support.V4.App;
using Android.Views;
using Android.Text;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Content.Res;
using System;

using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.ViewModels;
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    /// <summary>
    /// Keeps only view references; validation and the network login are done by the view model held
    /// in Model.
    /// </summary>
    public class LoginDialog : BaseDialogFragment
    {
        Button btnSubmit;
        Button btnClose;
        Button btnRegister;
        EditText etUsername;
        EditText etPassword;
        LinearLayout llItemsContainer;
        LinearLayout llTopContainer;
        LinearLayout llBottomContainer;

        /// <summary>
        /// Must be set before submit is clicked, because HandleClick dereferences it; Create sets
        /// it, but neither constructor does.
        /// </summary>
        public LoginViewModel Model { get; set; }

        /// <summary>
        /// Builds the dialog bound to the activity and attaches the view model in one step.
        /// </summary>
        public static LoginDialog Create(FragmentActivity context, LoginViewModel model)
        {
            return new LoginDialog(context) { Model = model };
        }

        /// <summary>
        /// Public parameterless constructor, which Android needs to recreate fragments;
        /// RetainInstance false means the fragment is recreated rather than kept across
        /// configuration changes.
        /// </summary>
        public LoginDialog()
        {
            this.RetainInstance = false;
        }

        public LoginDialog(FragmentActivity context)
            : base(context)
        {
            this.RetainInstance = false;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // Back and outside touches cannot dismiss the dialog, so it closes only through the
            // close button, the register navigation or a successful login.
            Cancelable = false;
            // Runs before inflation because Window.RequestFeature must be called before content is
            // added to the window.
            SetDialogStyle();
            View rootView = inflater.Inflate(Resource.Layout.loginliteral, container, false);
            btnSubmit = rootView.FindViewById<Button>(Resource.Id.btnSubmit);
            this.btnSubmit.Click += HandleClick;
            this.etPassword = rootView.FindViewById<EditText>(Resource.Id.etPassword);
            this.etPassword.TextChanged += OnTextChange;
            this.etUsername = rootView.FindViewById<EditText>(Resource.Id.etUsername);
            this.etUsername.TextChanged += OnTextChange;

            btnClose = rootView.FindViewById<Button>(Resource.Id.btnClose);
            this.btnClose.Click += OnCloseDialogClick;

            btnRegister = rootView.FindViewById<Button>(Resource.Id.btnRegister);
            this.btnRegister.Click += OnRegisterClick;

            // Replaces the soft-input mode set in SetDialogStyle, so the keyboard starts hidden
            // when the dialog opens.
            this.Dialog.Window.SetSoftInputMode(SoftInput.StateHidden);

            llItemsContainer = rootView.FindViewById<LinearLayout>(Resource.Id.llItemsContainer);
            llBottomContainer = rootView.FindViewById<LinearLayout>(Resource.Id.llBottomContainer);
            llTopContainer = rootView.FindViewById<LinearLayout>(Resource.Id.llTopContainer);
            // The three containers must be found first, because AdjustControlsPosition writes to
            // each of them.
            AdjustControlsPosition();

            return rootView;
        }

        /// <summary>
        /// Re-applies the device-specific layout when the configuration, such as orientation,
        /// changes while the view exists.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            AdjustControlsPosition();
        }

        /// <summary>
        /// Phones keep the XML layout untouched; other devices get a side-by-side layout in
        /// landscape and a stacked, inset layout in portrait, with values passed through
        /// ConvertToPixels.
        /// </summary>
        public void AdjustControlsPosition()
        {
            if (!Activity.IsPhone())
            {
                if (this.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
                {
                    llItemsContainer.Orientation = Android.Widget.Orientation.Horizontal;
                    llItemsContainer.SetPadding(0, 0, 0, 0);
                    int paddingPixels = this.Activity.ConvertToPixels(50);
                    llBottomContainer.SetPadding(paddingPixels, 0, paddingPixels, 0);
                    llTopContainer.SetGravity(GravityFlags.Left);

                    // btnClose's parent must be a RelativeLayout; with any other parent the
                    // as-cast yields null and setting BottomMargin throws.
                    var param = btnClose.LayoutParameters as RelativeLayout.LayoutParams;
                    // Example: on an 11-inch device in landscape the close button gets a bottom
                    // margin of 100 and a right margin of 50; on other tablets it gets 30 and 60.
                    var bottomMargin = this.Activity.DeviceType() == DeviceType.Device11Inch ? 100 : 30;
                    var rightMargin = this.Activity.DeviceType() == DeviceType.Device11Inch ? 50 : 60;
                    param.BottomMargin = this.Activity.ConvertToPixels(bottomMargin);
                    param.RightMargin = this.Activity.ConvertToPixels(rightMargin);
                    // Assigning LayoutParameters back makes the button lay out again with the new
                    // margins.
                    btnClose.LayoutParameters = param;
                }
                else
                {
                    llItemsContainer.Orientation = Android.Widget.Orientation.Vertical;
                    // Portrait insets the items by 126 on each side on 11-inch devices and by 80
                    // elsewhere, before pixel conversion.
                    int horizontalMargin = this.Activity.DeviceType() == DeviceType.Device11Inch ? 126 : 80;
                    int paddingPixels = this.Activity.ConvertToPixels(horizontalMargin);
                    llItemsContainer.SetPadding(paddingPixels, 0, paddingPixels, 0);
                    llBottomContainer.SetPadding(0, 0, 0, 0);
                    llTopContainer.SetGravity(GravityFlags.Center);

                    var param = btnClose.LayoutParameters as RelativeLayout.LayoutParams;
                    // Portrait example: 170 bottom and 50 right on 11-inch devices, 140 and 90
                    // otherwise.
                    var bottomMargin = this.Activity.DeviceType() == DeviceType.Device11Inch ? 170 : 140;
                    var rightMargin = this.Activity.DeviceType() == DeviceType.Device11Inch ? 50 : 90;
                    param.BottomMargin = this.Activity.ConvertToPixels(bottomMargin);
                    param.RightMargin = this.Activity.ConvertToPixels(rightMargin);
                    btnClose.LayoutParameters = param;
                }
            }
        }

        public void OnTextChange(object sender, TextChangedEventArgs e)
        {
        }
            
        private void OnRegisterClick(object sender, EventArgs e)
        {
            AppRouter.GoTo(ViewModelFactory.CreateRegistrationNavItem(), false, this);
        }

        private void OnCloseDialogClick(object sender, EventArgs e)
        {
            AppRouter.Pop(this);
        }

        /// <summary>
        /// The async void handler clears the purchases cache, builds the credential from the two
        /// fields and validates it locally; LoginAsync is called only when validation passes, and
        /// only exceptions from LoginAsync are caught.
        /// </summary>
        private async void HandleClick(object sender, EventArgs e)
        {
            // Runs before validation, so the cache is cleared on every submit, even one that
            // fails.
            Factory.Purchases.ResetCache();
            var credential = new UserCredential() 
            { 
                Email = etUsername.Text, 
                Password = etPassword.Text 
            };
            var result = Model.Validate(credential);
            if (result.IsValid)
            {
                try
                {
                    var loginResult = await Model.LoginAsync(credential);
                    if (loginResult.LoginSucceed)
                    {
                        Factory.Messages.ShowStatus(Factory.Strings.LOGGED_IN, 2000);
                        // Makes Android rebuild the options menu so it reflects the new login
                        // state.
                        Activity.InvalidateOptionsMenu();
                        // Not awaited: the back-stack view models refresh in the background while
                        // the dialog closes.
                        AppRouter.RefreshViewModelsInBackstackAsync();
                        AppRouter.Pop(this);
                    }
                    else
                    {
                        string mess;
                        // Server error messages are joined one per line; when there are none, a
                        // generic error string resource is shown instead.
                        if (loginResult.ErrorMessages.Count > 0)
                            mess = loginResult.ErrorMessages.SafeJoin("\n");
                        else
                            mess = Activity.GetString(Resource.String.LoginErrorStatusCode);
                        Factory.Messages.ShowError(mess);
                    }
                }
                catch (Exception ex) 
                {
                    Factory.Messages.ShowError(ex.Message);
                }
            }
            else
            {
                // All validation messages are shown together in one error, one per line.
                Factory.Messages.ShowError(result.Messages.SafeJoin("\n"));
            }
        }

        private void OnLoginFinished(object sender, LoginFinishedEventArgs e)
        {
            if (e.LoginSucceed)
            {
                Activity.InvalidateOptionsMenu();
                AppRouter.RefreshViewModelForScreens(Screens.IssueDetail);
                AppRouter.Pop(this);
            }
        }

        /// <summary>
        /// Removes the title, sets the keyboard to pan the window, and makes the window background
        /// transparent so only the inflated layout is visible.
        /// </summary>
        private void SetDialogStyle()
        {
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            Dialog.Window.SetSoftInputMode(SoftInput.AdjustPan | SoftInput.StateVisible);
                
            SetStyle(DialogFragment.StyleNoTitle, Resource.Style.NoTitleDialog);
            Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
        }       

        public override void OnDismiss(Android.Content.IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
        }

        /// <summary>
        /// Each handler is detached only if its view was found, because OnCreateView may not have
        /// run before destruction.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            if (btnSubmit != null)
            {
                this.btnSubmit.Click -= HandleClick;
            }
            if (btnRegister != null)
            {
                this.btnRegister.Click -= OnRegisterClick;
            }
            if (etUsername != null)
            {
                this.etUsername.TextChanged -= OnTextChange;
            }
            if (etPassword != null)
            {
                this.etPassword.TextChanged -= OnTextChange;
            }
        }
    }
}
