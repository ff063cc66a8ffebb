/*
 * Carries a PDF link's data and link type to event handlers.
 */
using System;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	public class LinkActionEventArgs : EventArgs
	{
		public string LinkData { get; set; }
		public PdfLinkTypes LinkType { get;set; }
	}
}
