using System;
using System.Text.RegularExpressions;

namespace ValvoLin.Utilities
{
	/// <summary>
	/// Fills "{Name}" placeholders of a template with the same-named properties of an object.
	/// Placeholders with no such property are left as they are; null values give "".
	/// </summary>
	public static class StringTemplateExtensions
	{
		private static readonly Regex Placeholder = new Regex(@"\{(\w+)\}");

		public static string Inject(this string template, object values)
		{
			if (template == null || values == null) return template;
			var type = values.GetType();
			return Placeholder.Replace(template, m =>
			{
				var prop = type.GetProperty(m.Groups[1].Value);
				if (prop == null) return m.Value;
				var value = prop.GetValue(values, null);
				return value == null ? string.Empty : value.ToString();
			});
		}
	}
}
