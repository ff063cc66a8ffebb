/*
 * Serializable settings for three sharing targets. One target needs only an app id; the other two
 * share a type holding a consumer key, a second key and a callback URL. Nested objects stay null
 * until set.
 */
using System;

namespace ValvoLin.Utilities.Configuration
{
	[Serializable]
	public class SharersConfigSettings
	{
		public FacebookSettings Facebook { get; set; }

		public CommonSharersSettings Twitter { get; set; }

		public CommonSharersSettings LinkedIn { get; set; }

		public SharersConfigSettings ()
		{
		}
	}

	[Serializable]
	public class FacebookSettings
	{
		public string AppId { get; set; }

		public FacebookSettings ()
		{
		}
	}

	[Serializable]
	public class CommonSharersSettings
	{
		public string ConsumerKey { get; set; }

		public string SecretKey { get; set; }

		public string CallbackUrl { get; set; }

		public CommonSharersSettings ()
		{
		}
	}

}
