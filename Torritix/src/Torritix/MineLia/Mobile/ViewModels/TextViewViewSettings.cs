/*
 * Stores the text view's zoom level and color theme as one shared object, persisted in shared
 * preferences under a single key. Default loads it once, or creates and saves a fresh one, and
 * then caches it for the process. Each accepted change to ZoomLevel or ColorThemeCode writes the
 * whole object back and raises PropertyChanged.
 */
using System;
using System.ComponentModel;
using Torritix.MineLia.Mobile.Domain.Themes.TextViewStyles;
using Torritix.MineLia.Mobile.Services.Utils;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace Torritix.MineLia.Mobile.ViewModels
{
	[Serializable]
	public class TextViewViewSettings : INotifyPropertyChanged
	{
		private static TextViewViewSettings _default;
		public event PropertyChangedEventHandler PropertyChanged;

		public static TextViewViewSettings Default{
			get{
				// Only the first read consults preferences; later reads return the cached instance
				// even if the stored preferences change.
				if (_default == null) {
					_default = FactoryFacade.Factory.SharedPreferences.ObjectForKey<TextViewViewSettings> ("TextViewViewSettings");
					
					if (_default == null) {
						_default = new TextViewViewSettings () {
							colorTheme = TextViewStyle.GetStyleByCode (TextViewStyleCode.None),
							zoomLevel = 1
						};
						FactoryFacade.Factory.SharedPreferences.SetObject ("TextViewViewSettings", _default);
					}
				}
				return _default;
			}
		}

		private int zoomLevel = 1;
		private int previousZoomLevel = 1;
		public const int MaxZoomLevel = 14;
		public const int MinZoomLevel = 1;

		public int PreviousZoomLevel {
			get {
				return previousZoomLevel;
			}

		}

		public int ZoomLevel { 
			get {
				return zoomLevel;
			} 
			set { 
				if (zoomLevel != value) {
					// Values outside 1 to 14 are ignored silently, as is setting the current level
					// again; the old level is kept for ZoomFactor.
					if (value >= MinZoomLevel && value <= MaxZoomLevel) {
						previousZoomLevel = zoomLevel;
						zoomLevel = value;

						FactoryFacade.Factory.SharedPreferences.SetObject ("TextViewViewSettings", this);

						if (PropertyChanged != null) { PropertyChanged (this, new PropertyChangedEventArgs ("ZoomLevel")); }
					}
				}
			}
		}

		public decimal ZoomFactor{
			// Ratio of the new level to the level before the last change; zooming from 2 to 3
			// gives 1.5, and for a new object it is 1/1 = 1.
			get{ return (decimal)ZoomLevel/(decimal)PreviousZoomLevel; }
		}

		Torritix.MineLia.Mobile.Domain.Themes.TextViewStyles.TextViewStyleCode colorThemeCode;

		public Torritix.MineLia.Mobile.Domain.Themes.TextViewStyles.TextViewStyleCode ColorThemeCode{
			get{ return colorThemeCode; }
			set{
				if(colorThemeCode!=value){
					colorThemeCode = value;
					// ColorTheme is derived from the code, so the notification names ColorTheme
					// rather than ColorThemeCode.
					colorTheme = TextViewStyle.GetStyleByCode (colorThemeCode);
					FactoryFacade.Factory.SharedPreferences.SetObject ("TextViewViewSettings", this);
					if (PropertyChanged != null) {
						PropertyChanged (this, new PropertyChangedEventArgs ("ColorTheme"));
					}
				}
			}
		}

		Torritix.MineLia.Mobile.Domain.Themes.TextViewStyles.TextViewStyle colorTheme;

		public Torritix.MineLia.Mobile.Domain.Themes.TextViewStyles.TextViewStyle ColorTheme{
			get{ 
				// Resolves the theme lazily from ColorThemeCode when no theme object is held.
				if (colorTheme == null) {
					colorTheme = TextViewStyle.GetStyleByCode (this.ColorThemeCode);
				}
				return colorTheme; 
			}
		}

		public TextViewViewSettings ()
		{
		}
	}
}
