/*
 * External link kinds; the only member is Email.
 */
namespace Torritix.MineLia.Mobile.FenmeLio
{
    public enum ExternalLinkType
    {
        Email
    }
}
