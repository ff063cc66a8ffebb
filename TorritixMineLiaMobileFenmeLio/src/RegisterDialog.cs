/*
 * Shows a registration form dialog that works on the RegistrationViewModel of the router's current
 * entry. The gender buttons and the age-range grid write to Model.User as soon as they are tapped.
 * The text fields are copied into the model only on submit. Submit validates the model, then calls
 * RegisterAsync; a non-empty result refreshes the options menu and pops all modal dialogs. Back
 * pops only this dialog. Dismissing it disposes the model and detaches the handlers. Tablet
 * layouts are adjusted per orientation at creation and on configuration changes.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.ViewModels;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class RegisterDialog : BaseDialogFragment
    {
        PaintCodeButton btnFemale;
        Button btnSubmit;
        PaintCodeButton btnMale;
        ActionBarButtons btnBack;
        /// <summary>
        /// Defaults to 0, so the first grid tap also deselects position 0 before it selects the
        /// tapped item.
        /// </summary>
        int previousItem;
        GridView gvAgeRange;
        AgeRangeAdapter ageRangeAdapter;
        LinearLayout llItemsContainer;
        LinearLayout llTopContainer;
        LinearLayout llBottomContainer;
        LinearLayout llSubmitButtonContainer;

        /// <summary>
        /// Read anew from AppRouter.Current on every access; it is null when the current view model
        /// is not a RegistrationViewModel, and handlers that use it then throw.
        /// </summary>
        RegistrationViewModel Model => AppRouter.Current.ViewModel as RegistrationViewModel;

        public static RegisterDialog Create(FragmentActivity context)
        {
            return new RegisterDialog(context);
        }

        public RegisterDialog()
        {
            
        }

        public RegisterDialog(FragmentActivity context)
            : base(context)
        {
            
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            SetDialogStyle();

            View rootView = inflater.Inflate(Resource.Layout.Form, container, false);
            gvAgeRange = rootView.FindViewById<GridView>(Resource.Id.gvAgeRange);
            this.ageRangeAdapter = new AgeRangeAdapter(this.Activity);
            gvAgeRange.Adapter = this.ageRangeAdapter;
            gvAgeRange.ItemClick += OnGridItemClick;
            // The theme's C6 colour becomes the tint of both gender buttons.
            var primaryColor = Torritix.MineLia.Mobile.Domain.ApplicationThemeColors.Current.C6.ToColor();
            btnSubmit = rootView.FindViewById<Button>(Resource.Id.btnSubmit);
            this.btnSubmit.Click += OnSubmitButtonClick;

            btnMale = rootView.FindViewById<PaintCodeButton>(Resource.Id.btnMale);
            btnMale.TintColor = primaryColor;
            this.btnMale.Click += OnMaleButtonClick;
            btnFemale = rootView.FindViewById<PaintCodeButton>(Resource.Id.btnFemale);
            btnFemale.TintColor = primaryColor;
            this.btnFemale.Click += OnFemaleButtonClick;
            btnBack = rootView.FindViewById<ActionBarButtons>(Resource.Id.btnBack);
            this.btnBack.Click += OnBackClick;

            llItemsContainer = rootView.FindViewById<LinearLayout>(Resource.Id.llItemsContainer);
            llBottomContainer = rootView.FindViewById<LinearLayout>(Resource.Id.llBottomContainer);
            llTopContainer = rootView.FindViewById<LinearLayout>(Resource.Id.llTopContainer);
            llSubmitButtonContainer = rootView.FindViewById<LinearLayout>(Resource.Id.llSubmitButtonContainer);

            AdjustControlsPosition();

            // Called after every view handler is attached; the model is disposed again in
            // OnDismiss.
            Model.LinkHandlers();

            return rootView;
        }

        private void OnBackClick(object sender, EventArgs e)
        {
            // Back pops only this dialog, while a successful submit pops all modals.
            AppRouter.Pop(this, false);
        }
            
        private void OnFemaleButtonClick(object sender, EventArgs e)
        {
            // The two gender buttons act as a pair, with one pressed and the other released; the
            // IsPressed setter redraws both. This holds only if they are checkable, since
            // otherwise lifting the touch resets IsPressed to false.
            this.Model.User.Gender = Genders.f;
            btnMale.IsPressed = false;
            btnFemale.IsPressed = true;
        }

        private void OnMaleButtonClick(object sender, EventArgs e)
        {
            this.Model.User.Gender = Genders.m;
            btnMale.IsPressed = true;
            btnFemale.IsPressed = false;
        }

        /// <summary>
        /// Example: tapping item 2 and then item 4 deselects 2, selects 4, sets AgeRange to adapter
        /// item 4 and stores 4 for the next tap.
        /// </summary>
        private void OnGridItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (previousItem >= 0)
            {
                SelectItem(previousItem, false);
            }
            SelectItem(e.Position, true);
            previousItem = e.Position;
        }

        private void SelectItem(int position, bool isSelected)
        {
            // The cast requires each grid child to be an AgeRangeButton; a null result makes the
            // next line throw.
            var v = gvAgeRange.GetChildAt(position) as AgeRangeButton;
            v.IsSelected = isSelected;
            if (isSelected)
            {
                Model.User.AgeRange = ageRangeAdapter[position];
            }
        }

        /// <summary>
        /// FillUserData must run first, because Validate checks the model rather than the fields. A
        /// null or empty result from RegisterAsync leaves the dialog open with no message.
        /// </summary>
        private void OnSubmitButtonClick(object sender, EventArgs e)
        {
            FillUserData();
            var validationResult = this.Model.Validate();
            if (validationResult.IsValid)
            {
                this.Model.RegisterAsync().ContinueOnCurrentThread((res) =>
                {
                    if (!string.IsNullOrEmpty(res.Result))
                    {
                        Activity.InvalidateOptionsMenu();
                        AppRouter.PopAllModals(this, false);
                    }
                });
            }
            else
            {
                // Validation messages are joined with the platform newline and shown in a long
                // toast.
                string message = validationResult.Messages.SafeJoin(System.Environment.NewLine);
                Toast.MakeText(this.Activity, message, ToastLength.Long).Show();
            }
        }

        private void FillUserData()
        {
            // Each field is looked up by id on every submit; a missing id yields null and throws
            // when Text is read.
            Model.User.FirstName = this.View.FindViewById<EditText>(Resource.Id.etFirstName).Text;
            Model.User.LastName = this.View.FindViewById<EditText>(Resource.Id.etLastName).Text;
            Model.User.Email =this.View.FindViewById<EditText>(Resource.Id.etEmail).Text;
            Model.Password = this.View.FindViewById<EditText>(Resource.Id.etPassword).Text;
            Model.PasswordAgain = this.View.FindViewById<EditText>(Resource.Id.etPasswordAgain).Text;
        }

        private void SetDialogStyle()
        {
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            // AdjustNothing keeps the window from resizing or panning when the keyboard opens,
            // unlike the pan mode of the login dialog.
            Dialog.Window.SetSoftInputMode(SoftInput.AdjustNothing);

            SetStyle(DialogFragment.StyleNoTitle, Resource.Style.NoTitleDialog);
            Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
        }

        public override void OnDismiss(Android.Content.IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            // The model is looked up through the router, so it may be null here; the check avoids
            // calling Dispose on null.
            if (this.Model != null)
            {
                this.Model.Dispose();
            }
            gvAgeRange.ItemClick -= OnGridItemClick;
            btnSubmit.Click -= OnSubmitButtonClick;
            btnMale.Click -= OnMaleButtonClick;
            btnFemale.Click -= OnFemaleButtonClick;
            btnBack.Click -= OnBackClick;
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            AdjustControlsPosition();
        }

        /// <summary>
        /// Phones keep the XML layout. In landscape the top and bottom halves are separated by 50,
        /// the items are inset by 26 and the submit container sits 70 (11-inch) or 40 from the
        /// bottom. In portrait the items are inset by 140 or 80 and the submit container sits 255
        /// or 120 from the bottom.
        /// </summary>
        public void AdjustControlsPosition()
        {
            if (!Activity.IsPhone())
            {
                if (this.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
                {
                    llItemsContainer.Orientation = Android.Widget.Orientation.Horizontal;
                    int paddingPixels = this.Activity.ConvertToPixels(50);
                    int horizontalMarginPixels = this.Activity.ConvertToPixels(26);
                    llTopContainer.SetPadding(0, 0, paddingPixels, 0);
                    llBottomContainer.SetPadding(paddingPixels, 0, 0, 0);
                    llItemsContainer.SetPadding(horizontalMarginPixels, 0, horizontalMarginPixels, 0);
                    var bottomMargin = this.Activity.DeviceType() == DeviceType.Device11Inch ? 70 : 40;
                    // The submit container's parent must be a RelativeLayout, or the cast yields
                    // null and the next line throws.
                    var param = llSubmitButtonContainer.LayoutParameters as RelativeLayout.LayoutParams;
                    param.BottomMargin = this.Activity.ConvertToPixels(bottomMargin);
                    param.RightMargin = horizontalMarginPixels;
                    llSubmitButtonContainer.LayoutParameters = param;

                    this.Activity.DeviceType();
                }
                else
                {
                    llItemsContainer.Orientation = Android.Widget.Orientation.Vertical;
                    llTopContainer.SetPadding(0, 0, 0, 0);
                    llBottomContainer.SetPadding(0, 0, 0, 0);
                    int horizontalMargin = this.Activity.DeviceType() == DeviceType.Device11Inch ? 140 : 80;
                    int paddingPixels = this.Activity.ConvertToPixels(horizontalMargin);
                    llItemsContainer.SetPadding(paddingPixels, 0, paddingPixels, 0);

                    var bottomMargin = this.Activity.DeviceType() == DeviceType.Device11Inch ? 255 : 120;
                    var param = llSubmitButtonContainer.LayoutParameters as RelativeLayout.LayoutParams;
                    param.BottomMargin = this.Activity.ConvertToPixels(bottomMargin);
                    // The right margin equals the items' side padding in pixels, so the submit
                    // button lines up with the content edge.
                    param.RightMargin = paddingPixels;
                    llSubmitButtonContainer.LayoutParameters = param;

                    this.Activity.DeviceType();
                }
            }
        }
    }
}
