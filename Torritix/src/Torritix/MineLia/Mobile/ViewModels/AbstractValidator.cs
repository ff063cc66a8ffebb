/*
 * Declarative validation: a validator subclass calls RuleFor to get a RuleBuilder, sets options on
 * it through chained extension methods, and a terminal extension creates a PropertyRule and calls
 * Build. Build copies the builder's options onto the rule and registers it with the validator.
 * Validate then runs each registered rule that matches the requested rule set and whose condition
 * holds for the item. It gathers the failing rules' messages into a ValidationResult, paired one
 * for one with the rule's property name. MessageFormatter turns a format string and the validated
 * item into message text.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public abstract class AbstractValidator<T>
    {
        /// <summary>
        /// Rules run in the order they were added; duplicates are allowed and each runs separately.
        /// </summary>
        private List<PropertyRule<T>> rules = new List<PropertyRule<T>>();

        protected AbstractValidator()
        {

        }

        /// <summary>
        /// Creates a fresh builder on each call; nothing is registered until a terminal extension
        /// calls Build.
        /// </summary>
        public RuleBuilder<T> RuleFor(string name, Func<T, object> property)
        {
            return new RuleBuilder<T>(this, name, property);
        }

        public void AddRule(PropertyRule<T> rule)
        {
            rules.Add(rule);
        }

        /// <summary>
        /// A null ruleSet runs every rule; any other value runs only rules whose RuleSet equals it,
        /// so rules added without InRuleSet are skipped then.
        /// </summary>
        public ValidationResult Validate(T item, string ruleSet = null)
        {
            var res = new ValidationResult();
            foreach (var rule in rules)
            {
                if (ruleSet == null || ruleSet == rule.RuleSet)
                {
                    if (!rule.IsConditionSatisfied(item))
                    {
                        continue;
                    }
                    rule.Validate(item);
                    if (!rule.IsValid)
                    {
                        res.Messages.AddRange(rule.Messages);
                        // One field name per message keeps FieldNames and Messages the same length
                        // and aligned by index; a rule for "Email" that fails with two messages
                        // adds "Email" twice. MessagesForFieldName depends on this pairing.
                        foreach (var str in rule.Messages)
                        {
                            res.FieldNames.Add(rule.PropertyName);
                        }
                    }
                }
            }
            return res;
        }
    }

    public abstract class PropertyRule<T>
    {
        protected string name;
        protected Func<T, object> extractor;

        public MessageFormatter<T> Formater { get; set; }

        public abstract void Validate(T item);

        public List<string> Messages { get; protected set; }


        public string PropertyName
        {
            get { return name; }
            set { name = value; }
        }

        public virtual bool IsValid
        {
            get { return Messages.Count == 0; }
        }

        public string RuleSet { get; set; }

        public bool IsConditionSatisfied(T item)
        {
            return Contidion(item);
        }

        public Func<T, bool> Contidion { get; set; }

        public PropertyRule(string name, Func<T, object> property, Func<T, bool> condition = null)
        {
            PropertyName = name;
            Messages = new List<string>();
            extractor = property;
            // Without a condition the rule applies to every item.
            if (condition == null)
            {
                Contidion = k => true;
            }
            else
            {
                Contidion = condition;
            }
        }
    }

    public class RuleBuilder<T>
    {
        public string Name;
        public Func<T, object> Property;
        public string RuleSet;
        public AbstractValidator<T> Holder;
        private PropertyRule<T> rt;

        public MessageFormatter<T> Formatter { get; set; }
        public Func<T, bool> Condition { get; set; }

        public void SetRule(PropertyRule<T> rule)
        {
            rt = rule;
        }

        /// <summary>
        /// SetRule must run first, otherwise rt is null and this throws. RuleSet is copied even
        /// when null, while Name and Formatter only replace what the rule already has when they are
        /// set.
        /// </summary>
        public void Build()
        {
            rt.RuleSet = RuleSet;
            if (Name != null)
            {
                rt.PropertyName = Name;
            }

            if (Formatter != null)
            {
                rt.Formater = Formatter;
            }
            Holder.AddRule(rt);
        }

        public RuleBuilder(AbstractValidator<T> holder, string name, Func<T, object> property)
        {
            Holder = holder;
            Name = name;
            Property = property;
        }
    }

    public class ValidationResult
    {
        public List<string> FieldNames;

        public ValidationResult()
        {
            Messages = new List<string>();
            FieldNames = new List<string>();
        }

        public List<string> Messages { get; set; }

        /// <summary>
        /// Walks FieldNames with a running index and takes the message at the same position, e.g.
        /// FieldNames ["Name","Email","Email"] gives the second and third messages for "Email".
        /// </summary>
        public List<string> MessagesForFieldName(string filedName)
        {
            int i = 0;
            List<string> res = new List<string>();
            foreach (var name in FieldNames)
            {
                if (name == filedName)
                {
                    res.Add(Messages[i]);
                }
                i++;
            }
            return res;
        }

        public bool IsValid
        {
            get { return Messages.Count == 0; }
        }
    }

    public class MessageFormatter<T>
    {
        public Func<string, T, string> FormaterFunc { get; set; }

        public string Format { get; set; }

        public MessageFormatter(string format, Func<string, T, string> formaterFunc)
        {
            Format = format;
            FormaterFunc = formaterFunc;
        }

        public string GetMessage(T item)
        {
            try
            {
                return FormaterFunc(Format, item);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }

        /// <summary>
        /// The item and format are ignored; every call returns the same text.
        /// </summary>
        public static MessageFormatter<T> StaticFormater(string message)
        {
            return new MessageFormatter<T>(message, (a, b) => message);
        }

        public static MessageFormatter<T> StaticFormaterWithArgs(string message, params object[] args)
        {
            // Formats with the captured args at each call, ignoring the item.
            return new MessageFormatter<T>(message, (a, b) => string.Format(message, args));
        }
    }
}
