/*
 * Kinds of PDF link with explicit values 0 to 4; Other is the last.
 */
namespace Torritix.MineLia.Mobile.FenmeLio
{
    public enum PdfLinkTypes
    {
        Link = 0,
        Video = 1,
        Mail = 2,
        GoToPage = 3,
        Other = 4
    }

}
