/*
 * Turns an input string into a filtered output string.
 */
namespace SharpRaven.Logging
{
    public interface IFilter
    {
        string Filter(string input);
    }
}
