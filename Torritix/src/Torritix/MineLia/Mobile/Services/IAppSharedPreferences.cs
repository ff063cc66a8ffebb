/*
 * Key-value preference store with typed getters and setters for int, string, object and date
 * values, plus key removal. ObjectForKey requires a type with a parameterless constructor, while
 * SetObject accepts any object.
 */
using Android.Content;
using ValvoLin.Utilities.Services;
using System;
using SQLite;
using Newtonsoft.Json;
using ValvoLin.Utilities;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;
using Newtonsoft.Json.Converters;

namespace Torritix.MineLia.Mobile.Services
{
	public interface IAppSharedPreferences
	{
		int IntForKey(string key);
		void SetInt(string key, int value);

		string StringForKey(string key);
		void SetString(string key, string value);

		T ObjectForKey<T>(string key) where T : new();
		void SetObject(string key, object value);

		DateTime DateForKey(string key);
		void SetDate(string key, DateTime value);

		void RemoveKey(string key);
	}
}
