/*
 * Base screen that shows a grid of issue view models, with search filtering and a
 * select-and-delete edit mode. OnCreate wires the controls and then takes the router's current
 * view model as the grid's model. From then on, PropertyChanged events from the model drive the
 * UI: the grid refresh, the Select button title and the remove button state. Button handlers only
 * change the model or show and hide the confirm panel. OnDestroy detaches the handlers and
 * disposes the model.
 */
using System.ComponentModel;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.ViewModels;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public abstract class EditableCollectionActivity : ModelBaseActionBarActivity<BaseIssueGridViewModel>
    {
        BaseAdapter adapter;

        GridView issuesGridView;
        LinearLayout llNoItems;
        LinearLayout llConfirmDelete;
        Button btnSelectItem;
        Button btnCancelDelete;
        Button btnConfirmDelete;
        PaintCodeButton ivRemove;
        /// <summary>
        /// InitControls must run before SetModel, because SetModel calls RefreshGridView, which
        /// uses the grid, the Select button and the no-items panel.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            InitControls();
            // The grid's model is the view model of the router's nav item that opened the screen.
            SetModel(AppRouter.CurrentNonModal.ViewModel as BaseIssueGridViewModel);
        }

        protected void InitControls()
        {
            // Grid 
            issuesGridView = FindViewById<GridView>(Resource.Id.gvIssues);
            issuesGridView.Focusable = false;
            issuesGridView.ItemClick += OnItemClick;

            llNoItems = FindViewById<LinearLayout>(Resource.Id.llNoItems);

            btnSelectItem = FindViewById<Button>(Resource.Id.btnSelect);
            btnSelectItem.Click += OnSelectButtonClick;
            ivRemove = FindViewById<PaintCodeButton>(Resource.Id.ivRemove);
            ivRemove.Click += OnRemoveItemClick;

            llConfirmDelete = FindViewById<LinearLayout>(Resource.Id.llConfirmRemove);
            llConfirmDelete.Click += OnllConfirmDelete;
            btnCancelDelete = FindViewById<Button>(Resource.Id.btnCancelRemove);
            btnCancelDelete.Click += OnCancelDelete;
            btnConfirmDelete = FindViewById<Button>(Resource.Id.btnConfirmRemove);
            btnConfirmDelete.Click += OnConfirmDelete;


            // Closing search, or submitting an empty query, turns the filter off; a query such as
            // "ab" turns it on with Filter set to "ab".
            OnCloseSearchMenu = (s, e) =>
                {
                    this.Model.FilterEnabled = false;
                };

            OnSearchTextChange = (s, e) =>
            {
                if (string.IsNullOrEmpty(e.Query))
                {
                    this.Model.FilterEnabled = false;
                }
                else
                {
                    this.Model.FilterEnabled = true;
                    this.Model.Filter = e.Query;
                }
            };

        }

        void OnllConfirmDelete(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Deletes the selected items and leaves edit mode. When the model raises the IsEditing
        /// change, PropertyChange restores the button title and hides the remove icon.
        /// </summary>
        void OnConfirmDelete(object sender, System.EventArgs e)
        {
            Model.DeleteSelected();
            Model.IsEditing = false;
            llConfirmDelete.Visibility = ViewStates.Gone;
        }

        void OnCancelDelete(object sender, System.EventArgs e)
        {
            llConfirmDelete.Visibility = ViewStates.Gone;
        }

        void OnRemoveItemClick(object sender, System.EventArgs e)
        {
            llConfirmDelete.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Toggles edit mode; on leaving it, each grid child that is laid out and is an
        /// IGridViewItem gets its selection look reset.
        /// </summary>
        void OnSelectButtonClick(object sender, System.EventArgs e)
        {
            Model.IsEditing = !Model.IsEditing;

            if (!Model.IsEditing)
            {
                for (int i = 0; i < issuesGridView.ChildCount; i++)
                {
                    var currentChild = issuesGridView.GetChildAt(i) as IGridViewItem;

                    if (currentChild != null)
                    {
                        currentChild.Reset();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the issue through the router, using a nav item built by ViewModelFactory;
        /// subclasses may override this.
        /// </summary>
        protected virtual void ItemSelected(IViewModel model)
        {
            var issue = ViewModelFactory.CreateViewIssueNavItem(model as IssueViewModel, true);

            AppRouter.GoTo(issue, false, this);
        }

        /// <summary>
        /// Placeholder cells are ignored. The tapped item is always recorded; outside edit mode it
        /// opens the issue, and in edit mode the cell only updates its own state.
        /// </summary>
        void OnItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (e.View is EmptyGridItem)
            {
                return;
            }

            var itemView = e.View as IGridViewItem;

            Model.TappedItem = itemView.Model as IssueViewModel;

            if (!Model.IsEditing)
            {
                ItemSelected(itemView.Model);
            }
            else
            {
                itemView.UpdateState();
            }
        }

        /// <summary>
        /// The handler is attached before RefreshItemsAsync, so changes made by the refresh reach
        /// PropertyChange. The adapter is created before RefreshGridView, which assigns it to the
        /// grid.
        /// </summary>
        protected void SetModel(BaseIssueGridViewModel model)
        {
            Model = model;
            Model.PropertyChanged += PropertyChange;
            adapter = AdapterFactory.CreateAdapterFromViewModel(this, model);
            model.RefreshItemsAsync();

            RefreshGridView();
        }
         
        public void PropertyChange(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IssueVMS")
            {
                // IssueVMS changes from a background refresh too; the grid is updated on the UI thread.
                RunOnUiThread(RefreshGridView);
            }
            else if (e.PropertyName == "Filter")
            {
                RefreshGridView();
            }
            else if (e.PropertyName == "IsEditing")
            {
                var resId = Model.IsEditing ? Resource.String.cancel_title : Resource.String.select_title;

                btnSelectItem.Text = Resources.GetString(resId);

                this.ivRemove.Visibility = this.Model.IsEditing.ToViewState();
                SetRemoveButtonColor();
            }
            else if (e.PropertyName == "SelectedVMS")
            {
                SetRemoveButtonColor();
            }
        }

        /// <summary>
        /// With at least one selected item the remove icon gets the active tint and is enabled;
        /// with 0 it gets the inactive tint and is disabled. Invalidate redraws it with the new
        /// tint.
        /// </summary>
        public void SetRemoveButtonColor()
        {
            var count = Model.SelectedVMS.Count;

            var color = (count > 0 ? Model.Style.TextButtonColorActiveThree : Model.Style.TextButtonColorInactive).ToColor();
            ivRemove.TintColor = color;
            ivRemove.TintColorPressed = color;


            ivRemove.Enabled = count > 0;
            ivRemove.Invalidate();
        }


        /// <summary>
        /// Select is disabled with no items. The no-items panel shows only when the list is empty
        /// and no filter is on, so an empty search result does not show it.
        /// </summary>
        private void RefreshGridView()
        {
            var count = Model.IssueVMS.Count;
          
            btnSelectItem.Enabled = count > 0;

           
            llNoItems.Visibility = (count == 0 && !Model.FilterEnabled).ToViewState();

            adapter.NotifyDataSetChanged();
            issuesGridView.Adapter = adapter;
        }

        protected override void OnDestroy()
        {
            DestoryViewModel();
            base.OnDestroy();
        }

        /// <summary>
        /// Any exception during teardown is swallowed, so base.OnDestroy still runs.
        /// </summary>
        private void DestoryViewModel()
        {
            try
            {
                if (Model != null)
                {
                    Model.PropertyChanged -= PropertyChange;
                    Model.Dispose();
                    Model = null;
                }

                issuesGridView.ItemClick -= OnItemClick;
                btnSelectItem.Click -= OnSelectButtonClick;
                ivRemove.Click -= OnRemoveItemClick;
                btnCancelDelete.Click -= OnCancelDelete;
                btnConfirmDelete.Click -= OnConfirmDelete;
                llConfirmDelete.Click -= OnllConfirmDelete;
            }
            catch (System.Exception) { }

        }

        private void SetShareContent()
        {
            // The app code is put into the configured share URL format.
            var url = string.Format(Factory.Configuration.GetConfig().ShareUrls.ShareAppUrlFormat, Factory.BrandedApps.App.Code);
            ActionBarMenu.SetShareContent(url);
        }

        /// <summary>
        /// After the base menu is built, the search box is refilled from the model's filter, so a
        /// rebuilt menu keeps the current query.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            var result = base.OnCreateOptionsMenu(menu);

            if (Model != null && !string.IsNullOrEmpty(Model.Filter))
            {
                ActionBarMenu.SetSearchText(Model.Filter);
            }

            SetShareContent();

            return result;
        }

    }
}
