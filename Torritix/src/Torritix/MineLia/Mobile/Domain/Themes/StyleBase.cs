/*
 * Shared visual settings that button, general and table styles inherit. Colours are float arrays,
 * and each side of a border can be set through CustomBorder.
 */
namespace Torritix.MineLia.Mobile.Domain.Themes
{
	public class StyleBase
	{
		/// <summary>
		/// CornerRadius, ShadowOpacity and ShadowRadius start at -1 rather than 0. BorderWidth
		/// stays 0 and every array and reference stays null until a caller sets it.
		/// </summary>
		public StyleBase ()
		{
			CornerRadius = -1;
			ShadowOpacity = -1;
			ShadowRadius = -1;
		}

		public float[] BackgroundColor { get; set; }
		public float[] PrimaryColor { get; set; }
		public float[] SecondaryColor { get; set; }
		public float CornerRadius { get; set; }
		public float[] BorderColor { get; set; }
		public float BorderWidth { get; set; }
		public string Name { get; set; }
		public CustomBorder CustomBorder { get; set;}
		public float ShadowRadius { get; set; }
		public float ShadowOpacity { get; set; }
		public float[] ShadowOffset { get; set; }
		public float[] ShadowColor { get; set; }
	}

	/// <summary>
	/// A border with each side set on its own. A side left null has no CustomBorderStyle.
	/// </summary>
	public class CustomBorder
	{
		public CustomBorderStyle LeftBorder {get; set;}
		public CustomBorderStyle RightBorder {get; set;}
		public CustomBorderStyle TopBorder {get; set;}
		public CustomBorderStyle BottomBorder {get; set;}
	}

	public class CustomBorderStyle
	{
		public float Width {get; set;}
		public float[] Color {get; set;}
	}
}
