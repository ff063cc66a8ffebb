/*
 * Holds two property rules. LengthRule checks that a value's text length lies within a range, and
 * NotEmptyPropertyRule checks that a value is present. Both clear Messages on each Validate and
 * add at most one message.
 */
using System;
using static Torritix.MineLia.Mobile.Services.Utils.FactoryFacade;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class LengthRule<T> : PropertyRule<T>
	{
		public int MinLength { get; set; }
		public int MaxLength { get; set; }

		public LengthRule(string name, Func<T, object> property, int min, int max) : base(name, property, null)
		{
			MinLength = min;
			MaxLength = max;
			Formater = new MessageFormatter<T>(Factory.Strings.LENGTH_ROLE_MESSAGE, (m, i) => { return string.Format(m, PropertyName, MinLength, MaxLength); });
		}

        public override void Validate(T item)
        {
            Messages.Clear();
			object val = extractor.Invoke(item);
			string value = "";
			// Null values and empty strings pass, so a required field also needs
			// NotEmptyPropertyRule. Non-strings are measured through ToString. With 3 and 5, "ab"
			// and "abcdef" fail and "abcd" passes.
			if (val == null)
				return;
			if (val is string && val.ToString() == string.Empty) return;
			value = val.ToString();
            if (value.Length < MinLength || value.Length > MaxLength)
            {
                Messages.Add(Formater.GetMessage(item));
            }
        }
    }

	public class NotEmptyPropertyRule<T> : PropertyRule<T>
    {
		public NotEmptyPropertyRule(string name, Func<T, object> extractor) : base(name, extractor, null)
		{
			Formater = MessageFormatter<T>.StaticFormaterWithArgs(Factory.Strings.NOT_EMPTY_ROLE_MESSAGE, name);
		}

        public override void Validate(T item)
        {
            Messages.Clear();
            object val = extractor.Invoke(item);
            // Whitespace-only strings pass, as does any non-null value that is not a string.
            if ( val == null || (val is string && string.IsNullOrEmpty(val as string)))
            {
                Messages.Add(Formater.GetMessage(item));
            }
        }
    }
}
