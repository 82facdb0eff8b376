/*
 * Tests two response extensions. ThrowWhenFalse turns a failed ExecutionResponse into a
 * ResponseException and does nothing on success. ILogger.WriteResponse writes a response's
 * messages with a status chosen by the kind of failure. MemoryLogger records status and message in
 * call order so that the whole sequence can be compared at once.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using System;
using System.Collections.Generic;
using Xunit;

namespace Consumer.Tests.UtilsExtensions
{
    public class ResponseLoggingTests
    {
        private class MemoryLogger : ILogger
        {
            public readonly List<(EntryStatus Status, string Message)> Entries = new List<(EntryStatus, string)>();
            public void WriteLog(EntryStatus status, string source, string message, Exception exception, string user) => Entries.Add((status, message));
        }

        [Fact]
        public void FailedResponseIsThrownWithItsOwnMessage()
        {
            // The thrown exception takes the response's own message rather than the inner
            // exception's, keeps the response, and carries the original exception as
            // InnerException.
            var falha = new ExecutionResponse(new InvalidOperationException("inner"), "Pedido não encontrado");

            var ex = Assert.Throws<ResponseException>(() => falha.ThrowWhenFalse());
            Assert.Equal("Pedido não encontrado", ex.Message);
            Assert.Same(falha, ex.Response);
            Assert.IsType<InvalidOperationException>(ex.InnerException);
            // A successful response must not throw.
            new ExecutionResponse(true).ThrowWhenFalse();
        }

        [Fact]
        public void ResponsesAreLoggedWithStatusByKindOfFailure()
        {
            var logger = new MemoryLogger();
            var regra = new ExecutionResponse(new RuleValidationException("Mesa fechada"));
            regra.ErrorMessages.Add("detalhe");

            logger.WriteResponse(regra);
            logger.WriteResponse(new ExecutionResponse(new Exception("falhou")));
            logger.WriteResponse(new ExecutionResponse { Message = "ok" });
            logger.WriteResponse(null);

            // Trace: a RuleValidationException gives Alert with its message, followed by each
            // ErrorMessages entry as Info. Any other exception gives Error. A success gives its
            // Message as Info, and null gives Alert "N/D".
            Assert.Equal(new[] { (EntryStatus.Alert, "Mesa fechada"), (EntryStatus.Info, "detalhe"), (EntryStatus.Error, "falhou"), (EntryStatus.Info, "ok"), (EntryStatus.Alert, "N/D") },
                logger.Entries.ToArray());
        }
    }
}
