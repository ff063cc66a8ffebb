using System;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Torritix.MineLia.Mobile.ViewModels
{
    /// <summary>
    /// ErrorMessages is null when raised through LoginFinished, and an empty list from a successful
    /// Login call.
    /// </summary>
    public class LoginFinishedEventArgs: EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:Torritix.MineLia.Mobile.ViewModels.LoginFinishedEventArgs"/> login succeed.
        /// </summary>
        /// <value><c>true</c> if login succeed; otherwise, <c>false</c>.</value>
        public bool LoginSucceed { get; set; }
        /// <summary>
        /// Gets or sets the error messages.
        /// </summary>
        /// <value>The error messages.</value>
        public List<string> ErrorMessages { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Torritix.MineLia.Mobile.ViewModels.LoginFinishedEventArgs"/> class.
        /// </summary>
        /// <param name="loginSucceed">If set to <c>true</c> login succeed.</param>
        /// <param name="errorMessages">Error messages.</param>
        public LoginFinishedEventArgs (bool loginSucceed, List<string> errorMessages)
        {
            LoginSucceed = loginSucceed;
            ErrorMessages = errorMessages;
        }
    }

    public class LoginViewModel: IViewModel
    {
        /// <summary>
        /// Gets or sets the validator.
        /// </summary>
        /// <value>The validator.</value>
        public LoginValidator Validator { get; set; }
        /// <summary>
        /// Gets the factory.
        /// </summary>
        /// <value>The factory.</value>
        public IServiceFactory Factory { get; private set; }
        /// <summary>
        /// Sent to Factory.Users.Login on every attempt; nothing shown here changes it.
        /// </summary>
        private string loginType="torritix";
        /// <summary>
        /// Occurs when login finished.
        /// </summary>
        public event EventHandler<LoginFinishedEventArgs> LoginFinished; 
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Torritix.MineLia.Mobile.ViewModels.LoginViewModel"/> class.
        /// </summary>
        /// <param name="factory">Factory.</param>
        public LoginViewModel (IServiceFactory factory)
        {
            this.Factory = factory;
           
        }

        /// <summary>
        /// Validate the specified cred.
        /// </summary>
        /// <param name="cred">Cred.</param>
        /// <returns>The validation result.</returns>
        public ValidationResult Validate (UserCredential cred)
        {
            // Rebuilt on every call, so the rule messages are read from Factory.Strings each time.
            Validator = new LoginValidator (Factory);
            return Validator.Validate (cred, null);
        }

        /// <summary>
        /// Login the specified cred.
        /// </summary>
        /// <param name="cred">Cred.</param>
        public LoginFinishedEventArgs Login(UserCredential cred)
        {
            // The user service is called only when validation passes.
            ValidationResult validationResult = Validate (cred);
            List<string> errorMsgs=new List<string>();
            bool loginSucceed = false;

            if (validationResult.IsValid) {
                // A null user means failure; the server's reasons come through the users service's
                // invalid-login and login-error events and are returned in the error list.
                MineLiaEventHandler onRefused = (messages, status) => errorMsgs.AddRange (messages);
                Factory.Users.OnInvalidLogin += onRefused;
                Factory.Users.OnLoginError += onRefused;
                string user;
                try {
                    user=Factory.Users.Login (cred,loginType);
                } finally {
                    Factory.Users.OnInvalidLogin -= onRefused;
                    Factory.Users.OnLoginError -= onRefused;
                }
                if (user!=null) {
                    // LoginFinished is raised only on success; failures reach the caller only
                    // through the return value.
                    OnLoginFinished (true);
                    loginSucceed=true;
                }else{
                    loginSucceed=false;
                }
            } else {
                errorMsgs = validationResult.Messages;
                loginSucceed=false;
                // The toast joins the validation messages one per line.
                Factory.Messages.ShowToast (validationResult.Messages.SafeJoin (Environment.NewLine), 1000);
            }
            return new LoginFinishedEventArgs(loginSucceed,errorMsgs);
        }

        /// <summary>
        /// Logins the async.
        /// </summary>
        /// <returns>The async.</returns>
        /// <param name="credential">Credential.</param>
        public Task<LoginFinishedEventArgs> LoginAsync(UserCredential credential)
        {
            // Runs Login through Task.Factory.StartNew, so the toast and LoginFinished handlers
            // may run off the calling thread.
            return Task.Factory.StartNew<LoginFinishedEventArgs> (()=>Login (credential));
        }

        /// <summary>
        /// Raises the login finished event.
        /// </summary>
        /// <param name="loginSucceed">If set to <c>true</c> login succeed.</param>
        /// <param name="errorMessages">Error messages.</param>
        private void OnLoginFinished(bool loginSucceed,List<string> errorMessages=null)
        {
            if (LoginFinished!=null) {
                LoginFinished (this, new LoginFinishedEventArgs(loginSucceed, errorMessages));
            }
        }
    }
}
