/*
 * User account record stored in SQLite and read from JSON, plus a UserCredential record for stored
 * sign-in data.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace Torritix.MineLia.Mobile.Domain
{
    public class User
    {
		/// <summary>
		/// New users start marked as logged in, with AgeRange and Gender set to None; all other
		/// fields keep their type defaults.
		/// </summary>
		public User()
        {
            IsLogedIn = true;
            this.ageRange = AgeRanges.None;
            this.Gender = Genders.None;
        }

        [JsonProperty("_id")]
        [PrimaryKey]
        public string Id { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }

        public DateTime DOB { get; set; }
        public Genders Gender { get; set; }
        public Boolean AutoLogin { get; set; }
        public string Provider { get; set; }
        
        private AgeRanges ageRange;
        public AgeRanges AgeRange
        {
            get { return this.ageRange; }
            set { this.ageRange = value; }
        }
        public DateTime LastLoginDate { get; set; }
        public Boolean RememberCredentials { get; set; }

        /// <summary>
        /// Not stored in SQLite.
        /// </summary>
        [SQLite.Ignore]
        public Int32[] PreferedCategories { get; set; }
        public Boolean IsLogedIn { get; set; }
        public Boolean IsDebugUser
        {
            get
            {
                // Always false.
                return false;
            }
        }
        public Boolean HasFirstNameAndLastName
        {
            // True only when both names contain non-whitespace text; FirstName "Ann" with LastName
            // " " gives false.
            get { return !(String.IsNullOrWhiteSpace(FirstName) || String.IsNullOrWhiteSpace(LastName)); }
        }

    }

    public class UserCredential
    {
        /// <summary>
        /// Holds at most one stored credential per UserId.
        /// </summary>
        [PrimaryKey]
        public string UserId { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string AccessToken { get; set; }
    }
}
