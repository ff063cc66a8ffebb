/*
 * Rule that adds one message when the extracted property does not equal ValueToCompare, using the
 * compared object's Equals.
 */
using System;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class EqualValidator<T> : PropertyRule<T>
    {
        public object ValueToCompare { get; set; }

        public EqualValidator(string name, Func<T, object> prop, object valueToCompare) : base(name, prop, null)
        {
            ValueToCompare = valueToCompare;
			// The message shows the constructor's valueToCompare. A later change to ValueToCompare
			// alters the check but not the text.
			Formater = new MessageFormatter<T>("{0} should be equal to {1}", (m, i) => { return string.Format(m, extractor.Invoke(i), valueToCompare); });
        }

        public override void Validate(T context)
        {
            Messages.Clear();
            object actualValue = extractor.Invoke(context);
            if (!ValueToCompare.Equals(actualValue))
            {
                Messages.Add(Formater.GetMessage(context));
            }
        }
    }
}
