/*
 * Shows an issue's text-view pages in a swipeable pager, with a hideable toolbar and a popup
 * settings menu for zoom and color theme. OnCreate reads IssueId and CurrentPage from the intent,
 * builds the page model and adapter, and opens the pager at that page's position in the issue's
 * TextViewIncludedPages. Taps toggle the toolbar and page swipes hide it. Theme changes reach
 * ApplyStyle through the model's ViewSettings PropertyChanged event, and ApplyStyle recolors the
 * toolbar and menu. Leaving through back or the PDF button returns the current printed page number
 * as the activity result.
 */
using System;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;
using Torritix.MineLia.Mobile.ViewModels;
using Android.Support.V4.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using System.ComponentModel;
using System.Diagnostics;
using Android.Support.V4.View;
using Torritix.MineLia.Mobile.Domain.Themes.TextViewStyles;
using Android.Support.V7.App;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Activity(Label = "TextViewActivity")]
    public class TextViewActivity : BaseFragmentActivity
    {
        /// <summary>
        /// This is set only while the load-error dialog is open and is cleared when its button is
        /// pressed.
        /// </summary>
        Dialog currentOpenDialog;
        RelativeLayout toolbar;
        ViewPager viewPager;
        TextViewPageAdapter adapter;
        LinearLayout llTopMenu;
        TextView tvPageNumber;
        TextViewPageModel model;
        SurfaceView mPreview;
        PaintCodeButton btnPdfView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.TextViewLayout);

            toolbar = FindViewById<RelativeLayout>(Resource.Id.toolbar);
            tvPageNumber = FindViewById<TextView>(Resource.Id.tvPageNumber);
            mPreview = FindViewById<SurfaceView>(Resource.Id.surfaceview);
            mPreview.Visibility = ViewStates.Gone;
            viewPager = FindViewById<ViewPager>(Resource.Id.viewpager);
            btnPdfView = FindViewById<PaintCodeButton>(Resource.Id.buttonPdfView);

            // The intent must carry extras. A missing key makes GetInt return 0.
            var issueID = this.Intent.Extras.GetInt("IssueId");
            var page = this.Intent.Extras.GetInt("CurrentPage");

            var issue = FactoryFacade.Factory.Issues.ById(issueID);
            model = new TextViewPageModel(Factory, issue, page);
            // This is subscribed before any theme can change, so later choices in the settings
            // menu restyle the screen.
            model.ViewSettings.PropertyChanged += OnThemeChanged;

            // This must run before ToolbarToggle and ApplyStyle, because it assigns SettingsButton
            // and llTopMenu, which both of them read.
            InitSetingMenu();
            // With forceHide false this flips the toolbar from its layout visibility and makes the
            // PDF button match it.
            ToolbarToggle(false);

            adapter = new TextViewPageAdapter(this, model);
            adapter.WebPageError += OnPageLoadedError;

            // A tap on a page toggles the toolbar between shown and hidden.
            adapter.OnTapEvent += (sender, e) => ToolbarToggle(false);

            btnPdfView.Click += (sender, e) => ExitTextView();

            viewPager.Adapter = adapter;

            // The intent carries a printed page number, while the pager works by position in
            // TextViewIncludedPages. A page that is not in the list falls back to the first
            // position. For example, with pages [2, 5, 9], page 5 gives position 1 and page 7
            // gives 0.
            int currentItem = issue.TextViewIncludedPages.IndexOf(page);
            if (currentItem < 0)
            {
                currentItem = 0;
            }

            viewPager.SetCurrentItem(currentItem, true);
            // Swiping to another page updates the label and always hides the toolbar and popup,
            // because forceHide is true.
            viewPager.PageSelected += (sender, e) =>
            {
                SetPageNumber(e.Position);
                ToolbarToggle(true);
            };

            // The PageSelected handler is attached after SetCurrentItem, so the label for the
            // starting page is set here.
            SetPageNumber(currentItem);

            ApplyStyle();
        }

        /// <summary>
        /// The base class is not called. ExitTextView finishes the activity with a result instead.
        /// </summary>
        public override void OnBackPressed()
        {
            ExitTextView();
        }

        void ExitTextView()
        {
            Intent intent = new Intent();

            // Maps the pager position back to the printed page number before returning it.
            int printPage = model.Issue.TextViewIncludedPages[viewPager.CurrentItem];
            intent.PutExtra("page", printPage);
            SetResult(Result.Ok, intent);
            Finish();
        }

        public void OnPageLoadedError(object sender, WepPageErrorArgs error)
        {
            ShowDialog(GetString(Resource.String.textview_PageLoadErrorTitle), GetString(Resource.String.textview_PageLoadErrorMessage));
        }

        public void ShowDialog(string messageTitle, string messageText)
        {
            // Builds a plain Dialog from the AlertMessage layout, with a transparent window
            // background so the layout's own shape shows.
            currentOpenDialog = new Dialog(this, Resource.Style.AlertDialog);
            currentOpenDialog.SetContentView(Resource.Layout.AlertMessage);
            currentOpenDialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            var tvTitle = currentOpenDialog.FindViewById<TextView>(Resource.Id.tv_title);
            var tvMessage = currentOpenDialog.FindViewById<TextView>(Resource.Id.tv_message);
            var btnOK = currentOpenDialog.FindViewById<Button>(Resource.Id.btn_close);

            // Pressing OK dismisses the dialog and also finishes the activity, without setting a
            // result.
            btnOK.Click += delegate
            {
                currentOpenDialog.Dismiss();
                currentOpenDialog = null;
                Finish();
            };

            tvTitle.Text = messageTitle;
            tvMessage.Text = messageText;

            currentOpenDialog.Show();
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The settings button is looked up again on each start. InitSetingMenu already did
            // this once and attached the click handler.
            SettingsButton = FindViewById<Button>(Resource.Id.tb_settings);
        }

        #region setings Menu

        public void InitSetingMenu()
        {
            SettingsButton = FindViewById<Button>(Resource.Id.tb_settings);
            // Each press flips the Selected state, recolors the button to match, and then calls
            // TogglePopupMenu.
            SettingsButton.Click += delegate
           {
               SettingsButton.Selected = !SettingsButton.Selected;
               SetButtonsStyleAndVisibility();
               TogglePopupMenu();
           };


            var inflater = (LayoutInflater)this.GetSystemService(Context.LayoutInflaterService);
            // The menu is inflated with no parent because it becomes the popup's content. Its
            // buttons only write to model.ViewSettings, and this activity reacts to a ColorTheme
            // change through OnThemeChanged.
            var layout = (LinearLayout)inflater.Inflate(Resource.Layout.SettingsMenu, null);

            layout.FindViewById<Button>(Resource.Id.btnZoomPlus).Click += delegate
            {
                // Zoom steps by 1 in each direction, and no bounds are applied here.
                model.ViewSettings.ZoomLevel += 1;
            };

            layout.FindViewById<Button>(Resource.Id.btnZoomMinus).Click += delegate
            {
                model.ViewSettings.ZoomLevel -= 1;
            };

            layout.FindViewById<Button>(Resource.Id.btnWhiteTheme).Click += delegate
            {
                model.ViewSettings.ColorThemeCode = TextViewStyleCode.LightStyle;
            };

            layout.FindViewById<Button>(Resource.Id.btnSepiaTheme).Click += delegate
            {
                model.ViewSettings.ColorThemeCode = TextViewStyleCode.SepiaStyle;
            };

            layout.FindViewById<Button>(Resource.Id.btnNightTheme).Click += delegate
            {
                model.ViewSettings.ColorThemeCode = TextViewStyleCode.DarkStyle;
            };

            llTopMenu = layout.FindViewById<LinearLayout>(Resource.Id.llTopMenu);

            // The popup is 250 units wide, converted by ConvertInPixels, wraps its content in
            // height, and is created as not focusable.
            PopUpMenuInstance = new PopupWindow(layout, ConvertInPixels(250), WindowManagerLayoutParams.WrapContent, false);
        }

        /// <summary>
        /// Walks the view tree depth first, recursing into ViewGroups and setting the theme's menu
        /// text color on each Button and TextView. Every call has its own try block, so a failure
        /// on one view, such as an unparsable color string, is dropped and its siblings are still
        /// processed.
        /// </summary>
        private void SetLayoutLabelsStyle(View item, TextViewStyle style)
        {
            try
            {
                if (item is ViewGroup)
                {
                    var vg = item as ViewGroup;
                    for (var i = 0; i < vg.ChildCount; i++)
                    {
                        SetLayoutLabelsStyle(vg.GetChildAt(i), style);
                    }
                }
                else if (item is Button)
                {
                    (item as Button).SetTextColor(Color.ParseColor(style.SettingsMenuTextColor));
                }
                else if (item is TextView)
                {
                    (item as TextView).SetTextColor(Color.ParseColor(style.SettingsMenuTextColor));
                }
            }
            catch (Exception)
            {

            }
        }

        private void ApplyStyle()
        {
            // Runs once on creation and again on each ColorTheme change, coloring the toolbar
            // background first and then its labels.
            toolbar.SetBackgroundColor(Color.ParseColor(model.ViewSettings.ColorTheme.TopBarBackgroundColor));
            SetLayoutLabelsStyle(toolbar, model.ViewSettings.ColorTheme);

            // Only the menu's direct LinearLayout children get a background color. A
            // GradientDrawable is recolored directly, a LayerDrawable is recolored through its
            // btnSubMenu layer, and other backgrounds are left as they are.
            for (var i = 0; i < llTopMenu.ChildCount; i++)
            {
                var view = llTopMenu.GetChildAt(i);
                if (view is LinearLayout)
                {
                    if (view.Background is GradientDrawable)
                    {
                        (view.Background as GradientDrawable).SetColor(Color.ParseColor(model.ViewSettings.ColorTheme.SettingsMenuBackgroundColor));
                    }
                    else if (view.Background is LayerDrawable)
                    {
                        ((view.Background as LayerDrawable).FindDrawableByLayerId(Resource.Id.btnSubMenu) as GradientDrawable).SetColor(Color.ParseColor(model.ViewSettings.ColorTheme.SettingsMenuBackgroundColor));
                    }
                }
            }

            SetLayoutLabelsStyle(llTopMenu, model.ViewSettings.ColorTheme);
        }

        public void ToolbarToggle(bool forceHide = false)
        {
            // The toolbar hides when it is visible or when forceHide is true, and shows otherwise.
            // Hiding also calls HidePopUpMenu and deselects the settings button.
            if (toolbar.Visibility == ViewStates.Visible || forceHide)
            {
                HidePopUpMenu();
                toolbar.Visibility = ViewStates.Gone; //hides the toolbar
                SettingsButton.Selected = false;
            }
            else
            {
                toolbar.Visibility = ViewStates.Visible;
            }
            // The PDF-view button always follows the toolbar's visibility.
            btnPdfView.Visibility = toolbar.Visibility;
            SetButtonsStyleAndVisibility();
        }

        public void SetButtonsStyleAndVisibility()
        {
            Button b = SettingsButton as Button;
            // When selected, the button uses the app theme color. Otherwise it uses the current
            // theme's menu text color.
            if (SettingsButton.Selected)
            {
                b.SetTextColor(Resources.GetColor(Resource.Color.theme_color));
            }
            else
            {
                b.SetTextColor(Color.ParseColor(model.ViewSettings.ColorTheme.SettingsMenuTextColor));
            }
        }

        #endregion setings Menu

        /// <summary>
        /// Builds the localized page label with the printed page number and adds arrows toward
        /// neighbouring positions. Position 0 gets only a right arrow ("... 2 &gt;"), the last
        /// position gets only a left arrow ("&lt; ... 9"), and any other position gets both.
        /// </summary>
        private void SetPageNumber(int adapterNumber)
        {
            var issuePageNumber = model.Issue.TextViewIncludedPages[adapterNumber];
            var text = String.Empty;
            if (adapterNumber == 0)
            {
                text = "{0} {1} >";
            }
            else if (model.Issue.TextViewIncludedPages.Count == adapterNumber + 1)
            {
                text = "< {0} {1}";
            }
            else
            {
                text = "< {0} {1} >";
            }
            tvPageNumber.Text = String.Format(text, Resources.GetString(Resource.String.global_Page), issuePageNumber);
        }

        private void OnThemeChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only ColorTheme changes restyle the screen, and other settings such as ZoomLevel are
            // ignored here.
            if (e.PropertyName == "ColorTheme")
            {
                ApplyStyle();
            }
        }
    }
}
