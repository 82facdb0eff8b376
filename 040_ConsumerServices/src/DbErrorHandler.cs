/*
 * Turns Firebird database exceptions into execution responses. Each HandleException overload
 * classifies the exception through FbExceptionHandler, clears every connection pool when the
 * classification is a full pool, and then builds the response from that same classified content.
 * Any exception raised along the way becomes a response that wraps it. TryClearPool only does the
 * pool clearing, and it decides by testing the exception message.
 */
using Consumer.CommonObjects.Responses;
using Consumer.Db.Firebird.Exceptions;
using Consumer.Resources;
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Data;
using System.Data.Common;

namespace Consumer.Services
{
    /// <summary>
    /// Tratar exceções
    /// </summary>
    public static class DbErrorHandler
    {
        /// <summary>
        /// Builds a failure-style response from the classified content. The support message is used
        /// for the ConnectionPool situation; any other situation gets the plain communication
        /// message.
        /// </summary>
        private static IExecutionResponse CreateResponseInternal(this FbExceptionContent self)
        {
            IExecutionResponse result;
            if (self?.Exception != null)
            {
                string msg = GeralRes.ErroComunicacaoBD;
                if (self.Situation == FbSituations.ConnectionPool)
                {
                    msg = GeralRes.ErroComunicacaoBDSuporte;
                }

                result = new ExecutionResponse(self.Exception, msg);
            }
            else
            {
                // Reached when the content or its Exception is null, so there is no exception to
                // wrap and only the support message is returned.
                result = new ExecutionResponse(false, GeralRes.ErroComunicacaoBDSuporte);
            }

            return result;
        }

        private static IExecutionResponse HandleContentInternal(this FbExceptionContent self)
        {
            try
            {
                // A null content leaves the pools untouched and still returns a plain
                // ExecutionResponse.
                if (self != null && self.Situation == FbSituations.FullPool)
                {
                    FbConnection.ClearAllPools();
                }

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Tratar os erros em Gravar308
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static IExecutionResponse HandleException(this DataException self)
        {
            try
            {
                // If classification throws, the catch below returns a response wrapping that new
                // exception instead.
                FbExceptionContent content = FbExceptionHandler.HandleException(self);
                HandleContentInternal(content);
                return CreateResponseInternal(content);
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Tratar os erros em Gravar308
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static IExecutionResponse HandleException(this DbException self)
        {
            try
            {
                FbExceptionContent content = FbExceptionHandler.HandleException(self);
                HandleContentInternal(content);
                return CreateResponseInternal(content);
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Limpa o pool caso a exceção seja causada por um pool lotado
        /// </summary>
        /// <param name="except"></param>
        /// <returns></returns>
        public static IExecutionResponse TryClearPool(Exception except)
        {
            try
            {
                // Accepts any Exception, not only database ones, because the decision rests on the
                // message test alone.
                if (FbExceptionHandler.TestFullPoolMessage(except))
                {
                    FbConnection.ClearAllPools();
                }

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }
    }
}
