/*
 * Extension methods that turn exceptions into readable multi-line text for logging and for
 * FbExceptionContent.ExceptionContent. There is one method for the Firebird exception type and one
 * for invalid-operation exceptions.
 */
using System;
using FirebirdSql.Data.FirebirdClient;
using CALVONO.Common.Extensions;
using System.Text;

namespace Consumer.Db.Firebird.Exceptions
{
    public static class FbExceptionExtension
    {
        /// <summary>
        /// Looks only at the exception returned by GetInnerMostException. If that is not an
        /// FbException, the result is an empty string.
        /// </summary>
        public static string ObterDetalhesExcecaoInterna(this Exception self)
        {
            StringBuilder detalhes = new StringBuilder();
            Exception excecaoInterna = self.GetInnerMostException();
            if (excecaoInterna is FbException fbException)
            {
                detalhes.AppendLine("-- FbException --");
                // Each error becomes "Class LineNumber Message Number---" on its own line, with
                // the dashes appended directly after the number.
                foreach (FbError item in fbException.Errors)
                {
                    detalhes.Append(item.Class);
                    detalhes.Append(" ");
                    detalhes.Append(item.LineNumber);
                    detalhes.Append(" ");
                    detalhes.Append(item.Message);
                    detalhes.Append(" ");
                    detalhes.Append(item.Number);
                    detalhes.AppendLine("---");
                }
            }

            return detalhes.ToString();
        }

        /// <summary>
        /// Emits four header lines (ErrorCode, SqlState, HResult, Message), then an "Errors:" line
        /// followed by one line per FbError. An exception with no errors still gets the "Errors:"
        /// header.
        /// </summary>
        public static string GetExceptionContent(this FbException ex)
        {
            var content = new StringBuilder();

            string errorCodeContent = $"ErrorCode: {ex.ErrorCode}";
            string sqlErrorState = $"SqlState: {ex.SQLSTATE}";
            string hresult = $"HResult: {ex.HResult}";
            string message = $"Message: {ex.Message}";
            content.AppendLine(errorCodeContent);
            content.AppendLine(sqlErrorState);
            content.AppendLine(hresult);
            content.AppendLine(message);
            content.AppendLine("Errors:");

            string errorContent;
            foreach (FbError error in ex.Errors)
            {
                errorContent = $"Class: {error.Class}, LineNumber: {error.LineNumber}, Message: {error.Message}, Number: {error.Number}";
                content.AppendLine(errorContent);
            }


            return content.ToString();
        }

        /// <summary>
        /// Produces only the message line, so the text has the same "Message:" prefix as the
        /// Firebird version.
        /// </summary>
        public static string GetExceptionContent(this InvalidOperationException ex)
        {
            var content = new StringBuilder();

            string message = $"Message: {ex.Message}";
            content.AppendLine(message);

            return content.ToString();
        }
    }
}
