/*
 * Turns the payment models of one IPurchasable, and optionally those of its parent, into
 * ItemPaymentViewModel lists for binding. Every wrapper is built with the original Purchasable,
 * even when the model comes from the parent. DisplayedPaymentModels merges child and parent
 * models, drops duplicates and Android free subscriptions, and promotes a parent consumable model.
 * That merged list is cached until RefreshPaymentModels runs or DisplaysParentPaymentModels
 * changes. Changes to the displayed list and to Style are announced through PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class PaymentModelsViewModel : INotifyPropertyChanged
    {
		private IServiceFactory factory;
		private TorritixConfiguration config;
        private List<ItemPaymentViewModel> displayedPaymentModels;

        private IssueGridViewStyle style;

		public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The factory and configuration are fetched here once. The configuration's Platform later
        /// decides which free subscriptions are filtered out.
        /// </summary>
        public PaymentModelsViewModel(IPurchasable purchasable)
        {
            Purchasable = purchasable;
            factory = FactoryFacade.Factory;
            config = factory.Configuration.GetConfig();
        }

        public IPurchasable Purchasable { get; private set; }
        /// <summary>
        /// Builds new wrappers on every read with no caching, so two reads give different list
        /// instances.
        /// </summary>
        public List<ItemPaymentViewModel> PaymentModels { get { return Purchasable.PaymentModels.ConvertAll(p => new ItemPaymentViewModel(factory, Purchasable, p)); } }
        public List<ItemPaymentViewModel> ParentPaymentModels{
            get{
                

                // If there is no parent, this logs to the console and returns an empty list.
                // GetConsumerPaymentModels then finds nothing, and IsConsumable is false.
                if (Purchasable.Parent != null)
                {
                    return Purchasable.Parent.PaymentModels.ConvertAll(p => new ItemPaymentViewModel(factory, Purchasable, p));
                }
                Console.WriteLine("Parent of this purchasable is null, Purchasable:{0}".FormatWith(Purchasable));
                return new List<ItemPaymentViewModel>();
            }
        }


        /// <summary>
        /// Lazy walk up the parent chain with no de-duplication or filtering. A negative depth
        /// follows every parent and 0 yields only this item's models. With 1, the first pass yields
        /// the item's models and moves to Parent, leaving depth at 0. The second pass yields the
        /// parent's models and then stops.
        /// </summary>
        public IEnumerable<ItemPaymentViewModel> RecursiveGetPaymentModels(int depth = -1)
        {
            var current = Purchasable;
            bool isInfinite = depth < 0;
            while (current != null)
            {
                foreach (var pm in current.PaymentModels)
                {
                    yield return new ItemPaymentViewModel(factory, Purchasable, pm);
                }
                if (isInfinite || depth > 0)
                {
                    current = current.Parent;
                }
                else
                {
                    current = null;
                }
                depth--;
            }
        }

        private bool displaysParentPaymentModels = true;
        public bool DisplaysParentPaymentModels
        {
            get
            {
                return displaysParentPaymentModels;
            }set
            {
                if(value != displaysParentPaymentModels)
                {
                    displaysParentPaymentModels = value;
                    // The private setter raises a change only if a list was cached. If the cache
                    // is already null, clearing it raises nothing.
                    DisplayedPaymentModels = null;
                }
            }
        }

		/// <summary>
		/// Updates the displayed payment models.
		/// </summary>
		public void RefreshPaymentModels()
		{
			// Unlike the setter, this always raises DisplayedPaymentModels, even if nothing was
			// cached.
			displayedPaymentModels=null;
			if ( PropertyChanged!=null) {
				PropertyChanged(this,new PropertyChangedEventArgs("DisplayedPaymentModels"));
			}
        }

        /// <summary>
        /// Gets the displayed payment models.
        /// </summary>
        /// <value>The displayed payment models.</value>
        public List<ItemPaymentViewModel> DisplayedPaymentModels
        {
            get{
                // When parent models are turned off, the unfiltered PaymentModels list is
                // returned, rebuilt on each read.
                if (DisplaysParentPaymentModels) {
                    if (displayedPaymentModels == null) {
                        // Depth is fixed at 1, so isInfinite is false and the loop covers only
                        // Purchasable and its direct parent.
                        int depth=1;
                        var current = Purchasable;
                        bool isInfinite = depth < 0;
                        var resultList=new List<ItemPaymentViewModel>();
                        while (current != null)
                        {
                            foreach (var pm in current.PaymentModels)
                            {
                                // The first model with a given Code wins, so a child model hides a
                                // parent model with the same Code.
                                if(!resultList.Any(p=>p.Code==pm.Code))
                                {
                                    var isFreeSubscriptionWithAndroid=pm.PaymentStrategy == PaymentStrategies.FreeSubscription && config.Platform==PlatformType.Android;
                                    if (!isFreeSubscriptionWithAndroid) {
										resultList.Add(new ItemPaymentViewModel(factory, Purchasable, pm));
                                    }
                                }
                            }
                            if (isInfinite || depth > 0)
                            {
                                current = current.Parent;
                            }
                            else
                            {
                                current = null;
                            }
                            depth--;
                        }
                        var consumerPaymentModels=GetConsumerPaymentModels();
                        if (consumerPaymentModels.Count>0) {
                            // Example: the child has models whose Owner is an Issue, and the
                            // parent has consumable models C1 and C2. Those Issue-owned entries
                            // are removed and only C1 is inserted at index 0, without the Code or
                            // platform checks above.
                            resultList.RemoveAll(p=>p.Owner.ItemType==ProductItemType.Issue);
                            var asIssueConsumePaymentModel=new ItemPaymentViewModel(factory, Purchasable, consumerPaymentModels[0]);
                            resultList.Insert(0,asIssueConsumePaymentModel);
                        }
                        // Later reads return this same instance until the cache is cleared.
                        displayedPaymentModels = resultList;
                    }
                    return displayedPaymentModels;
                }
                return PaymentModels;
            }private set{
                if(value != displayedPaymentModels)
                {
                    displayedPaymentModels = value;
						if ( PropertyChanged!=null) {
							PropertyChanged(this,new PropertyChangedEventArgs("DisplayedPaymentModels"));
						}
                }
            }
        }

        /// <summary>
        /// Gets the consumer payment models.
        /// </summary>
        /// <returns>The consumer payment models.</returns>
        public List<ItemPaymentViewModel> GetConsumerPaymentModels(){
            // Consumable models are taken only from the direct parent, never from the item itself.
            return ParentPaymentModels.Where(p=>p.IsReferenceConsumable).ToList();
        }
        public bool IncludeParentPaymentModels { get; set; }

        public bool IsConsumable
        {
            get
            {
                // Only Issue items can be consumable; any other type returns false, whatever the
                // parent offers.
                if (Purchasable.ItemType == ProductItemType.Issue)
                {
					
                    return ParentPaymentModels.Any(p => p.IsReferenceConsumable);
                }
                return false;
            }
        }


        public IssueGridViewStyle Style {
            get {
                // The default is stored on first read, so the getter never returns null. Setting
                // null raises a change, and the next read quietly restores the default.
                if (style == null) {
                    style = IssueGridViewStyle.Default;
                }
                return style;
            }
            set {
				if (style != value ) {
					style = value;
					if ( PropertyChanged!=null) {
						PropertyChanged(this,new PropertyChangedEventArgs("Style"));
					}
				}
            }
        }
    }
}
