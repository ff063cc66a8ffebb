/*
 * Small, stateless helpers used across the app: they turn flags, colors and domain products into
 * Android or billing types, read a push-notification intent, query device resources and
 * configuration, validate an email address and pull a property name from a lambda. Image loading
 * is handed off to a shared loader instance.
 */
using System;
using System.Text;
using Android.Views;
using Android.Graphics;
using System.Net.Mail;
using Torritix.MineLia.Mobile.Services;
using Xamarin.InAppBilling;
using Torritix.MineLia.Mobile.Domain;
using Android.Content;
using Torritix.MineLia.Mobile.FenmeLio.Activities;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public static class Extensions
    {
        /// <summary>
        /// true maps to Visible and false to Gone, so a hidden view also gives up its layout space
        /// instead of leaving a gap.
        /// </summary>
        public static ViewStates ToViewState(this bool isActive)
        {
            return isActive ? ViewStates.Visible : ViewStates.Gone;
        }

        public static Color ToColor(this string htmlColor)
        {
            return Color.ParseColor(htmlColor);
        }

        /// <summary>
        /// Builds the billing product from the domain product's Value: e.g. Value "Gold Pack" gives
        /// Description "Gold Pack" and ProductId "gold pack". The type is "subs" only when the
        /// strategy is a time-based subscription and its Settings length is at least 12; every
        /// other product, shorter time-based ones included, becomes "inapp".
        /// </summary>
        public static Xamarin.InAppBilling.Product ToInAppBillingProduct(this Domain.Product mwrProduct)
        {
            Xamarin.InAppBilling.Product prod = new Xamarin.InAppBilling.Product();
            prod.Description = mwrProduct.Value;
            prod.ProductId = mwrProduct.Value.ToLower();
            if (mwrProduct.PaymentModelInstance.PaymentStrategy == PaymentStrategies.TimeBasedSubscription && mwrProduct.PaymentModelInstance.Settings.Length >= 12)
            {
                prod.Type = "subs";
            }
            else
            {
                prod.Type = "inapp";
            }
            return prod;
        }

        /// <summary>
        /// The content key depends on the message type: publisher messages use the text key, and
        /// every other type uses the value key. Extras must be present, or the first GetString call
        /// dereferences null.
        /// </summary>
        public static PushNotificationMessage ToPushNotficiationMessage(this Intent intent)
        {
            var pushMessage = new PushNotificationMessage();
            pushMessage.MessageType = intent.Extras.GetString(ConstKeys.MESSAGE_TYPE_KEY);
            if (pushMessage.MessageType == PushNotificationMessageType.PublisherMessage)
            {
                pushMessage.MessageContent = intent.Extras.GetString(ConstKeys.MESSAGE_TEXT_KEY);
            }
            else
            {//OperatorMessage
                pushMessage.MessageContent = intent.Extras.GetString(ConstKeys.MESSAGE_VALUE_KEY);
            }
            // new DateTime() is the default DateTime value, not the current time.
            pushMessage.ReceiveTime = new DateTime();//by agreement of chats

            return pushMessage;
        }

        public static void LoadImageAsync(this string imagePath, Android.Widget.ImageView imageView)
        {
            AsyncImageLoaderWithCache.Instances.LoadImageAsync(imagePath, imageView);
        }

		public static bool IsPhone(this Android.Content.Context context)
		{
            return context.Resources.GetBoolean(Resource.Boolean.isPhone);
		}

        public static DeviceType DeviceType(this Android.Content.Context context)
        {
            return (DeviceType)context.Resources.GetInteger(Resource.Integer.DeviceType);
        }

        public static bool IsLandscape(this Android.Content.Context context)
        {
            return context.Resources.Configuration.Orientation.Equals(Android.Content.Res.Orientation.Landscape);
        }

        public static void Show(this Android.App.ActionBar actionBar, bool show)
        {
            if (show)
            {
                actionBar.Show();
            }
            else
            {
                actionBar.Hide();
            }
        }

        public static bool IsEmail(this string email)
        {
            try
            {
                MailAddress emailInst = new MailAddress(email);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// The name of the property the expression reads, as raised in PropertyChanged.
        /// </summary>
        public static string GetPropertyName<T>(System.Linq.Expressions.Expression<Func<T, object>> property)
        {
            var body = property.Body;
            if (body is System.Linq.Expressions.UnaryExpression)
            {
                // Value-type properties arrive boxed in a conversion.
                body = ((System.Linq.Expressions.UnaryExpression)body).Operand;
            }
            // Anything other than a member access, such as a method call, makes this cast throw
            // InvalidCastException; e.g. x => x.Title gives "Title".
            return ((System.Linq.Expressions.MemberExpression)body).Member.Name;
        }


    }
}
