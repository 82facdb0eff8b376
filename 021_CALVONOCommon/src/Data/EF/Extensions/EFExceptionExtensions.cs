/*
 * Reports whether an exception is an Entity Framework DbUpdateException, either directly or as the
 * innermost exception returned by GetInnerMostException; a null exception yields false.
 */
using System;
using System.Data.Entity.Infrastructure;
using CALVONO.Common.Extensions;

namespace CALVONO.Common.Data.EF.Extensions
{
    public static class EFExceptionExtensions
    {
        public static bool IsDbUpdateException(this Exception self)
        {
            bool result = false;

            if (self == null)
                return result;

            if (self is DbUpdateException || self.GetInnerMostException() is DbUpdateException)
                result = true;

            return result;
        }
    }
}
