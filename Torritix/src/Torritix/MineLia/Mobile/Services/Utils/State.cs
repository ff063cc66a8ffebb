/*
 * Process-wide static session state: device kind, login flags, user id, theme, saved password and
 * saved event arguments. getUser creates an empty User on first read instead of returning null.
 */
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Services.Utils
{
	public class State
	{
		public static bool isPhone;
		public static bool autoLogin = false;
		public static bool loginRegister = false;
		public static string userId = "";
		public static int themeId = -1;
		private static User user;
		public static User getUser
		{
			get
			{
				if(user == null)
				{
					user = new User ();
				}
				return user;
			}
			set
			{ 
				user = value;
			} 
		}
		public static string password;
		public static object savedArgs;
		public static object savedSender;
	}
}
