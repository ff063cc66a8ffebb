namespace Torritix.MineLia.Mobile.Domain.Annotations
{
	/// <summary>
	/// HTML overlay data: the page parts that the overlay view joins into one document.
	/// </summary>
	public class HtmlAnnotation
	{
		public string Css{ get; set;}
		public string Html{ get; set;}
		public string Javascript{ get; set;}
	}
}
