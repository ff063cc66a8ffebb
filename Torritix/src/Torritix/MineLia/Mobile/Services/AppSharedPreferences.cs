/*
 * Stores and reads values in one private Android SharedPreferences file; every call reopens that
 * file by name. Writes call Commit, which saves synchronously before returning. Objects are stored
 * as JSON strings through Newtonsoft, and dates are stored as strings in a fixed format shared by
 * SetDate and DateForKey.
 */
using System;
using Android.Content;
using Newtonsoft.Json;

namespace Torritix.MineLia.Mobile.Services
{
    public class AppSharedPreferences : IAppSharedPreferences
    {
        public AppSharedPreferences()
        {
        }

        // Use Android.Content.Context to access app data
        // Constants
        const string APP_SHARED_PREFERENCES = "TORRITIX_SHARED_PREFERENCES";
        /// <summary>
        /// Returns -1 for a missing key, so a stored -1 cannot be told apart from a missing value.
        /// </summary>
        public int IntForKey(string key)
        {
            return TorritixApp.Context.GetSharedPreferences(APP_SHARED_PREFERENCES, FileCreationMode.Private).GetInt(key, -1);
        }

        public string StringForKey(string key)
        {
            // Returns null when the key is missing.
            return TorritixApp.Context.GetSharedPreferences(APP_SHARED_PREFERENCES, FileCreationMode.Private).GetString(key, null);
        }

        public void SetInt(string key, int value)
        {
            var editor = TorritixApp.Context.GetSharedPreferences(APP_SHARED_PREFERENCES, FileCreationMode.Private).Edit();
            editor.PutInt(key, value);
            editor.Commit();
        }

        public void SetString(string key, string value)
        {
            var editor = TorritixApp.Context.GetSharedPreferences(APP_SHARED_PREFERENCES, FileCreationMode.Private).Edit();
            editor.PutString(key, value);
            editor.Commit();
        }

        /// <summary>
        /// Returns default(T), which is null for reference types, when the key is absent; otherwise
        /// it deserializes the stored JSON.
        /// </summary>
        public T ObjectForKey<T>(string key) where T : new()
        {
            var preferences = TorritixApp.Context.GetSharedPreferences(APP_SHARED_PREFERENCES, FileCreationMode.Private);
            var preferencesString = preferences.GetString(key, null);
            T result = default(T);
            if (preferencesString != null)
            {
                result = ParseObject<T>(preferencesString);
            }
            return result;
        }

        public void SetObject(string key, object value)
        {
            var editor = TorritixApp.Context.GetSharedPreferences(APP_SHARED_PREFERENCES, FileCreationMode.Private).Edit();
            editor.PutString(key, SerializeObject(value));
            editor.Commit();
        }

        public void RemoveKey(string key)
        {
            var editor = TorritixApp.Context.GetSharedPreferences(APP_SHARED_PREFERENCES, FileCreationMode.Private).Edit();
            editor.Remove(key);
            editor.Commit();
        }

        /// <summary>
        /// A missing or empty value yields DateTime.MinValue converted to universal time. Any other
        /// value must match the SetDate pattern exactly, or ParseExact throws FormatException. The
        /// null provider means the current culture is used.
        /// </summary>
        public DateTime DateForKey(string key)
        {
            var minTime = DateTime.MinValue.ToUniversalTime();
            var value = StringForKey(key);
            if (string.IsNullOrEmpty(value))
                return minTime;

            return DateTime.ParseExact(value, "yyyy-MM-dd HH:mm tt", null);
        }
        /// <summary>
        /// The pattern stops at minutes, so seconds and smaller parts are lost on the round trip
        /// through DateForKey.
        /// </summary>
        public void SetDate(string key, DateTime value)
        {
            SetString(key, value.ToString("yyyy-MM-dd HH:mm tt"));
        }

        private static T ParseObject<T>(string preferencesString)
        {
            return JsonConvert.DeserializeObject<T>(preferencesString);
        }
        private static string SerializeObject(object settings)
        {
            return JsonConvert.SerializeObject(settings);
        }
    }
}
