/*
 * Scrubs an input string and returns the scrubbed result.
 */
namespace SharpRaven.Logging
{
    public interface IScrubber
    {
        string Scrub(string input);
    }
}
