/*
 * Holds the data entered on a registration form and submits it. RegistrationValidator checks the
 * user, the password and the repeated password, and the last result is kept. RegisterAsync
 * validates first only if nothing has been validated yet, registers on a background task when that
 * result is valid, and returns an empty string otherwise. Handlers for failed register and
 * auto-login events from the user service show localized messages; LinkHandlers and UnlinkHandlers
 * attach and detach them, guarded by a flag so each happens once.
 */
using System;
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using System.Threading.Tasks;

namespace Torritix.MineLia.Mobile.ViewModels
{
	public class RegistrationViewModel : IViewModel, IDisposable
	{
		
		/// <summary>
		/// Maps age range labels to AgeRanges values.
		/// </summary>
		public static Dictionary<String, AgeRanges> AgeRangeDict = new Dictionary<String, AgeRanges>(){
			{"-18", AgeRanges.Under_18},
			{"19-25", AgeRanges.From19To25},
			{"26-35", AgeRanges.From26To35},
			{"36-45", AgeRanges.From36To45},
			{"46-55", AgeRanges.From46To55},
			{"56-65", AgeRanges.From56To65},
			{"66-75", AgeRanges.From66To75},
			{"75+", AgeRanges.Over75}
		};

		public User User {get;set;}
		public string Password {get;set;}
		public string PasswordAgain {get;set;}

		public Genders SelectedGender {get;set;}

		private IServiceFactory factory;
		private RegistrationValidator Validator{get;set;}

		private ValidationResult lastValidationResult;

		private bool handlersAreLinked = false;

		/// <summary>
		/// The flag makes repeated calls attach the four handlers only once, until UnlinkHandlers
		/// clears it.
		/// </summary>
		public void LinkHandlers(){
			if (!handlersAreLinked)
			{
				factory.Users.OnInvalidRegister += HandleOnInvalidRegister;
				factory.Users.OnRegisterError += HandleOnRegisterError;
				factory.Users.OnInvalidAutoLogin += HandleOnInvalidAutoLogin;
				factory.Users.OnAutoLoginError += HandleOnAutoLoginError;

				handlersAreLinked = true;
			}

		}

		public void UnlinkHandlers(){
			if (handlersAreLinked)
			{
                factory.Users.OnInvalidRegister -= HandleOnInvalidRegister;
                factory.Users.OnRegisterError -= HandleOnRegisterError;
                factory.Users.OnInvalidAutoLogin -= HandleOnInvalidAutoLogin;
                factory.Users.OnAutoLoginError -= HandleOnAutoLoginError;

                handlersAreLinked = false;
			}
		}

		public RegistrationViewModel (IServiceFactory factory)
		{
            
            this.factory = factory;
			User = new User ();
            Validator = new RegistrationValidator();
		}


		public ValidationResult Validate()
		{
			this.lastValidationResult = this.Validator.Validate(this);
            return lastValidationResult;
		}

		/// <summary>
		/// An earlier result is reused as it stands, so fields edited after a previous Validate are
		/// not checked again unless Validate is called before registering.
		/// </summary>
		public Task<String> RegisterAsync()
		{

            if (this.lastValidationResult == null)
            {
                Validate();
            }
            return
                (Task.Factory.StartNew<String>(() =>
                {
                    String rez = String.Empty;
                    if (this.lastValidationResult.IsValid)
                    {
                        rez = factory.Users.Register(User, new UserCredential() { Email = User.Email, Password = this.Password}, AuthProviders.torritix.ToString());
                    }
                    return rez;
                }).ContinueOnCurrentThread<String, String>((res)=>
                    {
                        // The fault is logged, and reading Result on a faulted task then throws an
                        // AggregateException, so the caller still sees the failure.
                        if (res.IsFaulted)
                        {
                            factory.Loger.LogExceptionAsync("REGISTER_ERROR", res.Exception);
                        }
                        return res.Result;
                    })
                );
		}

        /// <summary>
        /// Only the status "not-valid" is shown: each message is localized, the messages are joined
        /// with newlines and shown with the value 2500. The other three handlers do the same.
        /// </summary>
        private void HandleOnAutoLoginError (List<String> messages, string status)
		{
			if(status == "not-valid")
			{
                this.factory.Messages.ShowError(String.Join("\n", messages.ConvertAll<string>((p) => { return p.Localized(); }).ToArray()), 2500);
			}
		}

		private void HandleOnInvalidRegister (List<String> messages, string status)
		{
			if(status == "not-valid")
			{
                this.factory.Messages.ShowError(String.Join("\n", messages.ConvertAll<string>((p) => { return p.Localized(); }).ToArray()), 2500);
			}
		}


		private void HandleOnInvalidAutoLogin (List<String> messages, string status)
		{
			if(status == "not-valid")
			{
                this.factory.Messages.ShowError(String.Join("\n", messages.ConvertAll<string>((p) => { return p.Localized(); }).ToArray()), 2500);
			}
		}

		private void HandleOnRegisterError (List<String> messages, string status)
		{
			if(status == "not-valid")
			{
                this.factory.Messages.ShowError(String.Join("\n", messages.ConvertAll<string>((p) => { return p.Localized(); }).ToArray()), 2500);
			}
		}

        #region IDisposable implementation

        /// <summary>
        /// Detaches the four handlers a second time without checking the flag.
        /// </summary>
        public void Dispose()
        {
            this.UnlinkHandlers();
            this.factory.Users.OnInvalidRegister -= HandleOnInvalidRegister;
            this.factory.Users.OnRegisterError -= HandleOnRegisterError;
            this.factory.Users.OnInvalidAutoLogin -= HandleOnInvalidAutoLogin;
            this.factory.Users.OnAutoLoginError -= HandleOnAutoLoginError;
        }

        #endregion
    }

	/// <summary>
	/// Email must be non-empty and an email address, both names must be non-empty, and Password
	/// must be non-empty with length 6 to 30. The Verify Password non-empty rule is placed in rule
	/// set Screen1, and the last rule requires Password to equal PasswordAgain.
	/// </summary>
	public class RegistrationValidator:AbstractValidator<RegistrationViewModel>{

		public RegistrationValidator()
		{
			RuleFor("Email", m => m.User.Email).NotEmpty();
			RuleFor("Email", m => m.User.Email).IsEmail();
			RuleFor("First Name", m => m.User.FirstName).NotEmpty();
			RuleFor("Last Name", m => m.User.LastName).NotEmpty();
			RuleFor("Password", m => m.Password).NotEmpty();
			RuleFor("Password", m => m.Password).Length(6, 30);
            RuleFor("Verify Password", m => m.PasswordAgain).InRuleSet("Screen1").NotEmpty();
			RuleFor("Verify Password", m => m.Password).WithMessage("Passwords don't match").Validator(k => k.Password == k.PasswordAgain);

		}
	}
}
