/*
 * Terminal steps of the rule builder chain: each creates a concrete rule from the builder's
 * current Name and Property and calls Build, which copies the builder's options onto the rule and
 * adds it to the validator. Modifiers such as InRuleSet or WithMessage must therefore come before
 * these calls. Each returns void, ending the chain.
 */
using System;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public static class PropertyValidators
    {
        public static void NotEmpty<T>(this RuleBuilder<T> builder)
        {
            builder.SetRule(new NotEmptyPropertyRule<T>(builder.Name, builder.Property));
            builder.Build();
        }

        public static void Length<T>(this RuleBuilder<T> builder, int min, int max)
        {
            builder.SetRule(new LengthRule<T>(builder.Name, builder.Property, min, max));
            builder.Build();
        }

        public static void IsEqualTo<T>(this RuleBuilder<T> builder, object value)
        {
            builder.SetRule(new EqualValidator<T>(builder.Name, builder.Property, value));
            builder.Build();
        }

        public static void IsNotEqualTo<T>(this RuleBuilder<T> builder, object value)
        {
            builder.SetRule(new NotEqualValidator<T>(builder.Name, builder.Property, value));
            builder.Build();
        }

        public static void IsEmail<T>(this RuleBuilder<T> builder)
        {
            builder.SetRule(new EmailValidator<T>(builder.Name, builder.Property));
            builder.Build();
        }

        public static void Validator<T>(this RuleBuilder<T> builder, Func<T, bool> validationFunc)
        {
            builder.SetRule(new Validator<T>(builder.Name, builder.Property, validationFunc));
            builder.Build();
        }
    }
}
