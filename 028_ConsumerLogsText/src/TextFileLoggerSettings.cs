using Consumer.Logs.LogProvider;

namespace Consumer.Logs.Text
{
    /// <summary>
    /// Controls how often a new log file is started; the value selects the suffix appended to
    /// FileName.
    /// </summary>
    public enum FileOccurences
    {
        One,
        Daily,
        Momentum,

        Persistent = One,
        Unique = One,
        Day = Daily,
        OnceTheDayForExecution = Daily
    }

    public enum TextContentTypes
    {
        Plain,
        Json,

        PlainText = Plain
    }

    /// <summary>
    /// FileName and FilePath are only set by the longer constructors; with the id-only one they
    /// stay null until assigned.
    /// </summary>
    public class TextFileLoggerSettings : ILoggerSettings
    {
        #region Propriedades
        public string Id { get; set; }

        /// <summary>
        /// When One the FileName is the name of the file
        /// When Daily the concated name = FILENAME_date.txt
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Path to save Log Files
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Define the Occurences when create a file
        /// </summary>
        public FileOccurences Occurence { get; set; }

        /// <summary>
        /// Json makes Prepare start a new file with an opening bracket; Plain starts it with an
        /// empty line.
        /// </summary>
        public TextContentTypes ContentType { get; set; }
        #endregion Propriedades

        public TextFileLoggerSettings(string id)
        {
            Id = id;
        }

        public TextFileLoggerSettings(string id, string name, string path) : this(id)
        {
            FileName = name;
            FilePath = path;
        }

        /// <summary>
        /// Occurence defaults to One when the three-argument constructor is used.
        /// </summary>
        public TextFileLoggerSettings(string id, string name, string path, FileOccurences occurence) : this(
            id, name, path)
        {
            Occurence = occurence;
        }
    }
}
