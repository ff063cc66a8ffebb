/*
 * Checks that a property value looks like an e-mail address and records one formatted message when
 * it does not. Validate clears earlier messages first, so each call reports only the current
 * value.
 */
using System;
using System.Text.RegularExpressions;
using static Torritix.MineLia.Mobile.Services.Utils.FactoryFacade;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class EmailValidator<T> : PropertyRule<T>
    {
        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public EmailValidator(string name, Func<T, object> prop) : base(name, prop, null)
        {
            // The property name fills the first placeholder of the Factory.Strings text.
            Formater = new MessageFormatter<T>(Factory.Strings.NOT_VALID_ROLE_MESSAGE, (m, i) => { return string.Format(m, PropertyName); });
        }

        /// <summary>
        /// Null and empty values pass (NotEmptyPropertyRule covers them); any other value must look
        /// like name@domain.tld.
        /// </summary>
        public override void Validate(T item)
        {
            Messages.Clear();
            object val = extractor.Invoke(item);
            if (val == null || val.ToString() == string.Empty)
                return;
            // Trimmed so surrounding spaces alone do not fail the check.
            if (!EmailPattern.IsMatch(val.ToString().Trim()))
            {
                Messages.Add(Formater.GetMessage(item));
            }
        }
    }
}
