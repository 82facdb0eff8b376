using LiteDB;

namespace Consumer.Logs.LiteDb
{
    /// <summary>
    /// Holds the database file path; subclasses may assign it after construction, before GetDb is
    /// first called.
    /// </summary>
    public abstract class LiteDBServiceBase
    {
        protected string fileNameAndPath;


        public LiteDBServiceBase(string fileNameAndPath)
        {
            this.fileNameAndPath = fileNameAndPath;
        }


        /// <summary>
        /// Initializes a new instance of the LiteDatabase class using a a connection string
        /// http://www.litedb.org/api/connection-string
        /// </summary>
        public LiteDatabase GetDb(bool readOnly = false)
        {
            // Shared connection mode opens and closes the file per operation so several instances
            // or processes can use it; each call returns a new instance the caller must dispose.
            return new LiteDatabase($"Filename={this.fileNameAndPath};ReadOnly={readOnly};connection=shared;"); //connection shared
        }
    }
}
