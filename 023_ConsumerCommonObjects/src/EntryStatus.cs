/*
 * Four status levels for entries and results; the alias names share those four values.
 */
namespace Consumer.CommonObjects
{
    public enum EntryStatus
    {

        Info = 0,
        Success = 1,
        Error = 2,
        Alert = 3,

        Attention = Alert,
        Warning = Alert,
        Normal = Info,
        OK = Success

    }
}
