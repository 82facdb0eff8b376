/*
 * Treats an exception as transient only when its innermost exception's message contains
 * "Connection pool is full". The match is case-sensitive and depends on the driver's message text.
 */
using CALVONO.Common.Extensions;
using Consumer.Abstractions.RetryPattern;
using System;
using System.Linq;

namespace Consumer.Db.Firebird
{
    public class FbPoolErrorDetectionStrategy : IErrorDetectionStrategy
    {
        public bool IsTransient(Exception ex)
        {
            var returnError = false;
            if (ex.GetInnerMostException().Message.Contains("Connection pool is full"))
            {
                returnError = true;
            }

            return returnError;

        }
    }
}
