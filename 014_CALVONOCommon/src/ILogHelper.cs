/*
 * Contract for writing either one log line or an array of lines.
 */
namespace CALVONO.Common
{
    public interface ILogHelper
    {
        void WriteLine(string line);
        void WriteLines(string[] lines);
    }
}
