/*
 * Classifies exceptions for the retry pattern: a TimeoutException, or an FbException whose
 * ErrorCode is in a fixed list, is transient; anything else, including null, is not.
 */
using FirebirdSql.Data.FirebirdClient;
using Consumer.Abstractions.RetryPattern;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace Consumer.Db.Firebird
{
    public class FbErrorDetectionStrategy : IErrorDetectionStrategy
    {
        /// <summary>
        /// Codes are matched exactly against FbException.ErrorCode; adding a code here makes that
        /// error retried.
        /// </summary>
        private int[] retryErrors = new[] { 335544336, 335544345, 335544583, 335544721 };

        public bool IsTransient(Exception ex)
        {
            var returnError = false;
            if (ex is TimeoutException) return true;
            var exception = ex as FbException;
            if (exception != null)
            {
                returnError = retryErrors.Contains(exception.ErrorCode);
            }
            return returnError;

        }
    }
}
