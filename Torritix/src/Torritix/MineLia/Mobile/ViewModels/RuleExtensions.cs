/*
 * Chainable modifiers for a rule builder: each stores one option on the builder and returns the
 * same builder. The options only reach a rule when a terminal validator call such as NotEmpty runs
 * Build afterwards. Setting an option twice keeps the last value.
 */
using System;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public static class RuleExtensions
    {
        public static RuleBuilder<T> InRuleSet<T>(this RuleBuilder<T> builder, string ruleSet)
        {
            builder.RuleSet = ruleSet;
            return builder;
        }

        public static RuleBuilder<T> When<T>(this RuleBuilder<T> builder, Func<T, bool> condition)
        {
            builder.Condition = condition;
            return builder;
        }

        public static RuleBuilder<T> WithName<T>(this RuleBuilder<T> builder, string name)
        {
            builder.Name = name;
            return builder;
        }

        public static RuleBuilder<T> WithMessageWithAgrs<T>(this RuleBuilder<T> builder, string format, Func<string, T, string> formater)
        {
            builder.Formatter = new MessageFormatter<T>(format, formater);
            return builder;
        }

        public static RuleBuilder<T> WithMessage<T>(this RuleBuilder<T> builder, string message)
        {
            // The formatter returns its format unchanged, so the message is fixed text.
            builder.Formatter = new MessageFormatter<T>(message, (m, k) => m);
            return builder;
        }
    }
}
