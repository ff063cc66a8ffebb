/*
 * Rule that adds one message when the extracted property equals ValueToCompare, the inverse of
 * EqualValidator.
 */
using System;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class NotEqualValidator<T> : PropertyRule<T>
    {
        public object ValueToCompare { get; set; }

        public NotEqualValidator(string name, Func<T, object> prop, object valueToCompare) : base(name, prop, null) {
            ValueToCompare = valueToCompare;
			// The message is built from the constructor argument, so changing ValueToCompare later
			// affects only the comparison.
			Formater = new MessageFormatter<T>("{0} should not be equal to {1}", (m, i) => { return string.Format(m, extractor.Invoke(i), valueToCompare); });

        }

        public override void Validate(T context)
        {
            Messages.Clear();
            object actualValue = extractor.Invoke(context);
            if (ValueToCompare.Equals(actualValue))
            {
                Messages.Add(Formater.GetMessage(context));
            }
        }
    }
}
