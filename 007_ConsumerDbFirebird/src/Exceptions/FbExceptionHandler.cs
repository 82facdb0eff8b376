/*
 * Classifies an exception into an FbExceptionContent. HandleException looks for a Firebird
 * exception first, then an invalid-operation exception, and otherwise recurses into the inner
 * exception. The private builders fill the common fields and pick a situation: a network-request
 * error code becomes ConnectionProblem, and a message mentioning "pool" becomes PoolFull.
 */
using System;
using System.Data.SqlClient;
using FirebirdSql.Data.FirebirdClient;
using CALVONO.Common.Extensions;

namespace Consumer.Db.Firebird.Exceptions
{
    public static class FbExceptionHandler
    {
        #region Métodos Privados

        private static bool TestFullPoolMessageInternal(Exception ex)
        {
            bool result = false;
            var eMessage = ex.Message;
            // string.Contains is an ordinal, case-sensitive match, so "Pool" in capitals does not
            // count.
            if (eMessage.Contains("pool"))
                result = true;

            return result;
        }

        private static FbExceptionContent CreateContentInternal(FbException ex)
        {
            FbExceptionContent content = new FbExceptionContent();
            content.Exception = ex;
            content.ErrorCode = ex.ErrorCode;
            content.Message = ex.Message;
            content.ExceptionContent = ex.GetExceptionContent();
            try
            {
                // A cast from int to enum stores any value, so codes outside FbErrorCodes are kept
                // as undefined enum values.
                content.FbErrorCode = (FbErrorCodes)ex.ErrorCode;
            }
            catch
            {
            }

            // Only NetworkRequest sets a situation here; every other code leaves Situation at its
            // default of None.
            if (content.FbErrorCode == FbErrorCodes.NetworkRequest)
                content.Situation = FbSituations.ConnectionProblem;

            return content;
        }

        private static FbExceptionContent CreateContentInternal(InvalidOperationException ex)
        {
            FbExceptionContent content = new FbExceptionContent();
            content.Exception = ex;
            content.Message = ex.Message;
            content.ExceptionContent = ex.GetExceptionContent();

            if (TestFullPoolMessageInternal(ex))
                content.Situation = FbSituations.PoolFull;

            return content;
        }

        #endregion

        #region Métodos Publicos

        public static bool TestFullPoolMessage(Exception ex)
        {
            return TestFullPoolMessageInternal(ex);
        }

        /// <summary>
        /// The argument must not be null, because a null reaches ex.InnerException and throws. An
        /// outer exception of another type is unwrapped level by level until one of the two handled
        /// types is found. If none is found, the result is null.
        /// </summary>
        public static FbExceptionContent HandleException(Exception ex)
        {
            FbExceptionContent content = null;
            var fbException = ex as FbException;
            if (fbException != null)
                content = CreateContentInternal(fbException);
            else
            {
                var invalidException = ex as InvalidOperationException;
                if (invalidException != null)
                    content = CreateContentInternal(invalidException);
                else if (ex.InnerException != null)
                    content = HandleException(ex.InnerException);
            }


            return content;
        }

        #endregion

    }
}
