/*
 * Wraps a payment model for one purchasable item and derives what the UI shows and does for it:
 * the button title, the next action (purchase, download, open or subscription purchased), the
 * purchase state and subscription validity. The constructor copies fields from the source model,
 * while purchase data is read lazily from factory.Purchases.Local and cached. Owner walks up from
 * Reference through its parents to find the item this model belongs to. DefaultAction combines
 * that owner with storage and configuration checks to choose the action.
 */
using System;
using System.Linq;
using System.Collections.Generic;


using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;
using Android.Media;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class ItemPaymentViewModel : ItemPaymentModel,IViewModel
    {
        private IServiceFactory factory;
        private IStringProvider S;
        /// <summary>
        /// Both caches are filled on first read and not refreshed by this class; only Purchases can
        /// be replaced, through its setter.
        /// </summary>
        private UserProductPurchase lastPurchase;
        private List<UserProductPurchase> purchases;

        public IPurchasable Reference { get; private set; }
        public bool IsAlreadyConsumable { get { return PaymentStrategy == PaymentStrategies.AlreadyConsumable; } }
        /// <summary>
        /// Assigned only by the second constructor, where it holds the model passed in as
        /// consumerModel; it is null for instances built by the first constructor.
        /// </summary>
        public ItemPaymentViewModel ConsumerPaymentModel { get; private set; }

        /// <summary>
        /// Gets a payment Model from where this PaymentViewModel was created from.
        /// because the payment Model may also be consumable.
        /// </summary>
        /// <value>The payment model.</value>
        public ItemPaymentModel PaymentModel { get; private set; }

        public IPurchasable Owner
        {
            get
            {  
                // For an already-consumable model the Reference itself is the owner, and no search
                // is made.
                if (PaymentStrategy == PaymentStrategies.AlreadyConsumable)
                {
                    return Reference;
                }

               // find the closest possible Reference that this item was created from.
                for (var reference = Reference;
                reference != null;
                reference = reference.Parent)
                 {
                    // A match needs both ItemId and ItemType to be equal as strings; for example,
                    // a reference with the same ItemId but a different type is skipped and its
                    // Parent is tried next.
                    if (reference.ItemId == ItemId.ToString())
                    {
                        // now look for the type
                        if (reference.ItemType.ToString() == ItemType)
                        {
                            // Found the type
                            return reference;
                        }
                    }
                } // after this exception should be thrown that the IPurchasable has not been found.
                    // Reached when the chain ends at a null Parent without a match; DefaultAction
                    // and ToPurchaseViewModel read Owner, so they throw this too.
                    throw new NoParentPurchasableFoundException(string.Format("No Parent was fount for Payment Model {0} referenced from purchasable {1}",ToString(),Reference.ToString()));
   
            }
        }

        public override string ToString()
        {
            return string.Format("[[PaymentStrategy: {0} , Id: {1}, ItemId:{2}, ItemType:{3}]]", PaymentStrategy.ToString(),Id.ToString(), ItemId.ToString(), ItemType);
        }

        public ItemPaymentViewModel(IServiceFactory factory,IPurchasable reference,ItemPaymentModel model)
        {
            this.factory = factory;
            PaymentModel = model; // store the model in case the Payment Strategy needs to recreate this object  for example: AlreadyConsumable
            Code = model.Code;
            CurrencyCode = model.CurrencyCode;
            PaymentStrategy = model.PaymentStrategy;
            Price = model.Price;
            Products = model.Products;
            ItemType = model.ItemType;
            ItemId = model.ItemId;
            Name = model.Name;
            Settings = model.Settings;
            Id = model.Id;
            IsActive = model.IsActive;
            Reference = reference;
            S = factory.Strings;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Torritix.MineLia.Mobile.ViewModels.ItemPaymentViewModel"/> 
        /// class of Payment Model for consumable products. 
        /// Only for internal use when a new Consumable Payment Model is created by the Purchases payment strategy.
        /// </summary>
        /// <param name="factory">Factory.</param>
        /// <param name="reference">Reference.</param>
        public ItemPaymentViewModel(IServiceFactory factory, IPurchasable reference,ItemPaymentViewModel consumerModel)
            : this(factory, reference, new ItemPaymentModel() { PaymentStrategy = PaymentStrategies.AlreadyConsumable})
        {
            // The delegated constructor receives a fresh ItemPaymentModel with only the strategy
            // set, so the copied price, ids and other fields carry whatever a new model holds.
            ConsumerPaymentModel = consumerModel;
        }

        #region User property
        // also a property
        public bool IsPurchased
        {
            get
            {
                // Asked from the local purchase records on every read, with no caching.
                return factory.Purchases.Local.IsPaymentModelPurchased(this);

            }
        }



        public UserProductPurchase LastPurchase
        {
            get
            {
                if (lastPurchase == null)
                {
                    // A null result is not cached, so the lookup repeats on each read until a
                    // purchase is found.
                    lastPurchase = factory.Purchases.Local.LastPurchaseForPaymentModel(this);

                }
                return lastPurchase;
            }
        }
        public string PurchasePeriod
        {
            get
            {
                // Both ends come from PurchaseValidFrom and PurchaseValidTo, so outside time-based
                // subscriptions the range is built from DateTime.MinValue and possibly
                // DateTime.MaxValue.
                return string.Format("{0} - {1}", PurchaseValidFrom.ToMwrString(), PurchaseValidTo.ToMwrString());
            }
        }

        public DateTime PurchaseValidTo
        {
            get
            {
                // Example: a time-based subscription bought on the 15th with Settings.Length 3 is
                // valid until the 15th three months later; any other purchased strategy never ends
                // (MaxValue), and with no purchase the result is MinValue.
                if (LastPurchase != null)
                {
                    if (this.PaymentStrategy == PaymentStrategies.TimeBasedSubscription)
                    {
                        return PurchaseValidFrom.AddMonths(Settings.Length);;
                    }
                    else
                    {
                        
                        return DateTime.MaxValue;

                    }

                }
                else
                {
                    return DateTime.MinValue;
                }
   
            }
        }

        public DateTime PurchaseValidFrom
        {
            get
            {
                // Only time-based subscriptions with a recorded purchase have a start date; every
                // other case reports DateTime.MinValue.
                if ((LastPurchase != null) && (PaymentStrategy == PaymentStrategies.TimeBasedSubscription))
                {
                    // calculate how much time is left in h
                    return LastPurchase.DateAdded;
                }
                else
                {
                    return DateTime.MinValue;
                }
  
            }
        }
        public bool IsFree {
            get
            {
                return (this.PaymentStrategy == PaymentStrategies.Free) ||
                    (this.PaymentStrategy == PaymentStrategies.FreeSubscription);
            }
        }
        public bool IsExpired
        {
             get
            {
                // Compared in UTC: the purchase date plus Settings.Length months against the
                // current time. Every other strategy is never expired.
                if (PaymentStrategy == PaymentStrategies.TimeBasedSubscription)
                {
                    DateTime validTo = this.LastPurchase.DateAdded.ToUniversalTime().AddMonths(this.Settings.Length);
                    return  DateTime.UtcNow > validTo;
                }
                else return false;
               
           
            }
        }
        #endregion


        #region Action


        /// <summary>
        /// None means "not overridden": while the field stays None, Action falls back to
        /// DefaultAction, so setting Action to None restores the computed value.
        /// </summary>
        private PaymentModelActionType action = PaymentModelActionType.None;

        /// <summary>
        /// Read through the static FactoryFacade on every access, not through this instance's
        /// factory.
        /// </summary>
        private static TorritixConfiguration Config
        {
            get { return FactoryFacade.Factory.Configuration.GetConfig(); }
        }

        public PaymentModelActionType Action
        {
            get
            {
                if (action != PaymentModelActionType.None) 
                {
                    return action;
                }
                else
                {
                    return DefaultAction;
                }
                

            }
            set { action = value; }
        }

        public PaymentModelActionType DefaultAction
        {
            get
            {
                
                // Owner is evaluated first, so this property throws
                // NoParentPurchasableFoundException when no owner matches. "Downloaded" needs the
                // issue both stored on the device and in the library.
                bool isParentAnIssue = Owner is Issue;

                bool isIssueDownloadedToDevice = (isParentAnIssue && factory.Storage.IsIssueDocumentDownloaded(Owner as Issue) && (Owner as Issue).IsInMyLibrary);

                

                // Already-consumable models never offer Purchase: they download until the owning
                // issue is on the device, then open.
                if (this.PaymentStrategy == PaymentStrategies.AlreadyConsumable)
                {
                    
                    if (!isIssueDownloadedToDevice)
                    {
                        return PaymentModelActionType.Download;
                    }
                    else return PaymentModelActionType.Open;
                }

                if (isParentAnIssue)
                {
                  // logic exception - one of the action needs to be "scan" too so that 
                  //  pdf can be scanned prior to downloading / prior opening
                  // fixed with the "pdf url open enabled"

                    if(this.IsFree || IsPurchased)
                    {
                        // For free or purchased issues, Open is chosen when the document is on the
                        // device or the configuration allows opening the PDF by URL; otherwise it
                        // is downloaded first. An unpaid issue gets Purchase.
                        var isUrlOpenEnabled = Config.IsPdfUrlOpenEnabled;
                        bool isOpenAction = isIssueDownloadedToDevice || isUrlOpenEnabled;

                        if (!isOpenAction)
                        {
                            return PaymentModelActionType.Download;
                        }
                        else
                        {
                            return PaymentModelActionType.Open;
                        }
                    }
                    else
                    {
                        return PaymentModelActionType.Purchase;
                    }

                }
                else
                {
                    // When the owner is not an Issue, SubscriptionPurchased needs a time-based or
                    // free subscription that is purchased and not expired; IsExpired is always
                    // false for FreeSubscription. Every other case, including an expired
                    // subscription, returns Purchase.
                    if ((this.PaymentStrategy == PaymentStrategies.TimeBasedSubscription)
                        && IsPurchased
                        && !IsExpired)
                    {
                        return PaymentModelActionType.SubscriptionPurchased;
                    }
                    if ((this.PaymentStrategy == PaymentStrategies.FreeSubscription)
                       && IsPurchased
                       && !IsExpired)
                    {
                        return PaymentModelActionType.SubscriptionPurchased;
                    }

                    return PaymentModelActionType.Purchase;

                }
                
            }
        }


        #endregion

        public List<UserProductPurchase> Purchases
        {
            get
            {
                if (this.purchases == null)
                {
                    // Loaded once and reused; a null result from the lookup would be retried on
                    // the next read.
                    this.purchases = factory.Purchases.Local.PurchasesForPaymentModel(this);
                }
                return this.purchases;
          
            }
            set
            {
                this.purchases = value;
            }
        }


        /// <summary>
        /// Check if Reference was already consumed by the Purchased Model
        /// </summary>
        /// <value><c>true</c> if this instance is reference consumable; otherwise, <c>false</c>.</value>
        public bool IsReferenceConsumable
        {
            get
            {
                // Returns true as soon as one purchase can consume the Reference; an empty
                // purchase list gives false.
                foreach (UserProductPurchase purchase in this.Purchases)
                {
                    if (IsConsumableInPurchase(purchase,Reference))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public string Title
        {
           get
            {
                string buttonText = string.Empty;
                // PackOfItems falls through to SingleItem, so both show the buy text with the
                // price. An unlisted strategy throws NotSupportedException, which also surfaces
                // through TitleByPurhcasedState for the Purchase action.
                switch (this.PaymentStrategy)
                {
                    case PaymentStrategies.PackOfItems:

                    case PaymentStrategies.SingleItem:
                        buttonText = string.Format(S.BUY_FOR, this.Price.ToString());
                        break;
                    case PaymentStrategies.FreeSubscription:
                        buttonText = S.SUBSCRIBE_FOR_FREE;
                        break;
                    case PaymentStrategies.TimeBasedSubscription:
                        buttonText = string.Format(S.SUBSCRIBE_FOR, this.Price.ToString());
                        break;
                    case PaymentStrategies.Free:
                    case PaymentStrategies.AlreadyConsumable:
                        // this is run only for the free payment strategies
                        buttonText = S.DOWNLOAD;
                        break;
                    default:
                        throw new NotSupportedException(string.Format("The Payment Strategy {0} is not yet supported", this.PaymentStrategy.ToString()));
                }
                return buttonText;
            }
        }
        public string TitleByPurhcasedState
        {

            get
            {
                // Follows Action, so an explicitly set Action overrides the computed one. A
                // purchased subscription shows either the plain subscribed text (free) or the
                // subscribed text with PurchasePeriod.
                switch (Action)
                {
                    case PaymentModelActionType.Purchase:
                        return Title;

                    case PaymentModelActionType.Open:
                        return S.OPEN;
                    case PaymentModelActionType.Download:
                        return S.DOWNLOAD;

                    case PaymentModelActionType.SubscriptionPurchased:
                        if (PaymentStrategy == PaymentStrategies.FreeSubscription)
                            {
                                return "{0}".FormatWith(S.SUBSCRIBED);
                            }
                            else
                            {
                                return string.Format(S.SUBSCRIBED_PERIOD, PurchasePeriod);
                            }

                    default: return Title;

                }

            }

        }

        public bool CanTriggerDownloadEvent
        {
            get
            {
                // Only purchased single-item models qualify; pack, subscription and free
                // strategies never do.
                return this.IsPurchased && (this.PaymentStrategy == PaymentStrategies.SingleItem);
            }
        }

        public void Consume(UserProductPurchase purchase)
        {
            // The Reference builds the consumed item from the given purchase, and both are saved
            // together through the purchases service.
            factory.Purchases.SaveConsumedItem(purchase, this.Reference.CreateConsumedItem(purchase));
        }

        public PurchaseViewModel ToPurchaseViewModel()
        {
            // Passes Owner, so this throws when no owner is found.
            return new PurchaseViewModel(factory,Owner, this);
        }

    }
    
}
