/*
 * Rule whose result comes from a caller-supplied predicate over the whole object, not from the
 * extracted property. A false result adds the generic not-valid message naming the property.
 */
using System;
using static Torritix.MineLia.Mobile.Services.Utils.FactoryFacade;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class Validator<T> : PropertyRule<T>
    {
        private Func<T, bool> ValidationFunc { get; set; }

        public Validator(string name, Func<T, object> prop, Func<T, bool> validationFunc) : base(name, prop, null)
        {
            this.ValidationFunc = validationFunc;
			Formater = new MessageFormatter<T>(Factory.Strings.NOT_VALID_ROLE_MESSAGE, (m, i) => { return string.Format(m, PropertyName); });
        }

        public override void Validate(T context)
        {
            Messages.Clear();
            if (!ValidationFunc.Invoke(context))
			{
				Messages.Add(Formater.GetMessage(context));
            }
        }
    }
}
