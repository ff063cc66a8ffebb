/*
 * Checks a card number with the Luhn checksum and adds one formatted message to Messages when it
 * fails. Validate clears earlier messages and strips dashes, and any other non-digit character
 * fails the check at once.
 */
using System;
using System.Linq;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class CreditCardValidator<T> : PropertyRule<T>
    {
        public CreditCardValidator(string name, Func<T, object> prop) : base(name, prop, null)
        {
            Formater = new MessageFormatter<T>("Invalid Credit Card Number for {0}", (f, i) =>
			{
				return string.Format(f, PropertyName);
			});
        }

        public override void Validate(T context)
        {
            Messages.Clear();
			object val = extractor.Invoke(context);
			if (val == null)
				return;
			// A null value adds no message. A value made only of dashes leaves nothing to sum, so
			// it passes with a sum of 0.
			string value = val.ToString().Replace("-", "");

            int sum = 0;
            bool alternate = false;
            foreach (char c in value.Reverse())
            {
                if (!char.IsDigit(c))
                {
                    Messages.Add(Formater.GetMessage(context));
                    return;
                }
                // Every second digit from the right is doubled and its digits are added. For "18",
                // the 8 counts as 8 and the 1 doubles to 2, giving 10, which passes.
                int n = (c - '0') * (alternate ? 2 : 1);
                alternate = !alternate;
                while (n > 0)
                {
                    sum += n % 10;
                    n /= 10;
                }
            }
            if (sum % 10 != 0)
            {
                Messages.Add(Formater.GetMessage(context));
            }
        }
    }
}
