/*
 * Stored login record, keyed by Token and indexed by UserId, that can be turned back into a
 * UserCredential for signing in again.
 */
using System;
using SQLite;

namespace Torritix.MineLia.Mobile.Domain
{
    public class LoginLogItem
    {
        [PrimaryKey]
        public string Token { get; set; }
        [Indexed]
        public string UserId { get; set; }

        public string AccessToken { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Provider { get; set; }
        public DateTime LastLoginTime { get; set; }
        public Boolean IsRememberCredential { get; set; }

        public UserCredential ToUserCredential()
        {
            // For the autologin provider the credential gets this record's Token as its access
            // token, not the AccessToken field; any other provider gets email and password. UserId
            // is left unset in both branches.
            if (Provider == AuthProviders.autologin.ToString())
            {
                return new UserCredential()
                {
                    AccessToken = Token
                };
            }
            else
            {
                return new UserCredential()
                {
                    Email = Email,
                    Password = Password
                };
            }
        }
    }
}
