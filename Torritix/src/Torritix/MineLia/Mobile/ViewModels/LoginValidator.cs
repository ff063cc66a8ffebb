/*
 * Declares the rules a UserCredential must pass to log in. Email must be present and well formed,
 * and Password must be present and 6 to 30 characters long.
 */
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.ViewModels;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class LoginValidator:AbstractValidator<UserCredential>
    {
        public LoginValidator(IServiceFactory factory)
        {
            RuleFor(factory.Strings.EMAIL,p => p.Email).NotEmpty();
            RuleFor(factory.Strings.EMAIL,p => p.Email).IsEmail();
            RuleFor(factory.Strings.PASSWORD,p => p.Password).NotEmpty();
            // When the length check fails, the message comes from passing PASSWORD_MIN_LENGTH
            // through string.Format with the credential's Email as the argument.
            RuleFor(factory.Strings.PASSWORD,p => p.Password).WithMessageWithAgrs(factory.Strings.PASSWORD_MIN_LENGTH,(f,k) => string.Format(f,k.Email)).Length(6,30 );
        }
    }
}
