using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.ViewModels;
using Android.Content.Res;
using Google.Common.Cache;
using Android.Support.V4.App;
using Newtonsoft.Json;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    /// <summary>
    /// Adapter of payment options, one button per entry of DisplayedPaymentModels, colored by each
    /// entry's DefaultAction.
    /// </summary>
    public class PaymentAdapter : BaseAdapter<ItemPaymentViewModel>
    {
        PaymentModelsViewModel model = null;
        FragmentActivity context;
        /// <summary>
        /// Real total count of grid items (in fact to model's count + 1 if needed any fake items)
        /// </summary>
        private int itemsCount;
        /// <summary>
        /// Real items that will be displayed in the screen
        /// </summary>
        private int realItemsCount;
        private int totalItemsCount;
        private bool useFakeItems = false;
        public bool UseFakeItems
        {
            get { return useFakeItems; }
            set { useFakeItems = value; }
        }

        private LayoutInflater inflater;
        public event EventHandler<PaymentModelSelectedEventArgs> SelectedPaymentModel;


        public PaymentAdapter(FragmentActivity context, PaymentModelsViewModel model)
        {
            this.context = context;
            this.model = model;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            useFakeItems = context.Resources.GetBoolean(Resource.Boolean.MW_Login_Use_Fake_Modelo);
            CalculateTotalItems();
        }

        /// <summary>
        /// With fake items on and exactly one real model, totalItemsCount becomes 2 so the single
        /// item lands in the right grid position; with 0 or 2+ models it equals the model count.
        /// </summary>
        private void CalculateTotalItems()
        {
            /*
             * When configured to use fake items we must need to check here how many items must be really displayed in the LoginScreen.
             * If the number of login models is one then need to add one fake item in order to display that item in the corret position
             */
            if (useFakeItems)
            {
                //in the model there are one or more active login models (real login models id, used in the real world)
                realItemsCount = model.DisplayedPaymentModels.Count;
                totalItemsCount = realItemsCount;

                //in this scenario the fake item will be displayed
                if (realItemsCount == 1)
                {
                    totalItemsCount++;
                }
            }
            else
            {   //no fake item is used in this case and all grid item is taken directly from the model
                totalItemsCount = realItemsCount = model.DisplayedPaymentModels.Count;
            }
        }
		
		public override long GetItemId(int position)
		{
			return position;
		}

        /// <summary>
        /// Always the model count, so the extra fake slot counted in totalItemsCount is never
        /// handed to the list.
        /// </summary>
        public override int Count
        {
            get { return model.DisplayedPaymentModels.Count; }
        }

        public override ItemPaymentViewModel this[int index]
        {
            get { return model.DisplayedPaymentModels[index]; }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Totals are recomputed before the base call so they match the model when the list asks
        /// again.
        /// </summary>
        public override void NotifyDataSetChanged()
        {
            CalculateTotalItems();
            base.NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var display = this[position];

            View view = null;

            ButtonTriangleMark trianguleButton;
            // A recycled view already carries its button in a Holder tag, so only new views are
            // inflated and tagged.
            if (convertView == null)
            {
                view = inflater.Inflate(Resource.Layout.PaymentAdapterItem, null);
                var button = view.FindViewById<ButtonTriangleMark>(Resource.Id.BTM_PaymentAdapterItem);
                view.Tag = new Holder<ButtonTriangleMark>(button);
            }
            else
            {
                view = convertView;
            }

            trianguleButton = ((view.Tag as Holder<ButtonTriangleMark>).Value);

            trianguleButton.Text = display.TitleByPurhcasedState;
            // Removing before adding keeps exactly one handler when a recycled button is bound
            // again.
            trianguleButton.Click -= PaymentButtonClick;
            trianguleButton.Click += PaymentButtonClick;

            // NONE disables the button and gives no triangle color, so a recycled button keeps the
            // triangle color of its last binding.
            if (display.DefaultAction == PaymentModelActionType.None)
            {
                trianguleButton.Enabled = false;
                trianguleButton.SetTextColor(model.Style.TextButtonColorInactive.ToColor());
            }
            else if (display.DefaultAction == PaymentModelActionType.Purchase)
            {
                trianguleButton.Enabled = true;
                trianguleButton.SetTextColor(model.Style.TextButtonColorActiveThree.ToColor());
                trianguleButton.TriangleColor = model.Style.TextButtonColorActiveThree.ToColor();
            }
            else
            {
                trianguleButton.Enabled = true;
                trianguleButton.SetTextColor(model.Style.TextButtonColorActiveTwo.ToColor());
                trianguleButton.TriangleColor = model.Style.TextButtonColorActiveTwo.ToColor();
            }

            // The click handler reads the bound item from this tag, so it must be set on every
            // bind, recycled or not.
            trianguleButton.Tag = new Holder<ItemPaymentViewModel>(display);

            return view;
        }

        private void PaymentButtonClick(object sender, EventArgs e)
        {
            var displayHolder = (Holder<ItemPaymentViewModel>)(sender as ButtonTriangleMark).Tag;

            // Nothing happens on click when no listener is attached.
            if (this.SelectedPaymentModel != null)
            {
                this.SelectedPaymentModel(this, new PaymentModelSelectedEventArgs(displayHolder.Value));
            }
        }
    }
}
