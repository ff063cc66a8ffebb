/*
 * Logger contract that adds a file path and a template string.
 */
namespace ValvoLin.Utilities.Logers
{
    public interface IFileLoger:ILoger
    {
        string Template { get; }

        string FilePath { get; }

    }
}
