/*
 * Three severity levels a log entry can carry: information, warning, error.
 */
namespace ACT.Utilities
{
    enum LogEntryType
    {
        Information,
        Warning,
        Error,
    }
}
