/*
 * Password strength levels from Blank (0) up to VeryStrong (5).
 */
namespace Torritix.MineLia.Mobile.Domain.Utils
{
	public enum PasswordScore
	{
		Blank = 0,
		VeryWeak = 1,
		Weak = 2,
		Medium = 3,
		Strong = 4,
		VeryStrong = 5
	}
}
