/*
 * Holds what HandleException extracts from a Firebird or invalid-operation exception: the
 * exception, its code, message, formatted text, mapped code and situation.
 */
using FirebirdSql.Data.FirebirdClient;
using System;

namespace Consumer.Db.Firebird.Exceptions
{
    public class FbExceptionContent
    {
        public int ErrorCode { get; set; }
        public string Message { get; set; }
        public Exception Exception { get; set; }
        public string ExceptionContent { get; set; }

        public FbErrorCodes? FbErrorCode { get; set; }
        public FbSituations Situation { get; set; }
    }
}
