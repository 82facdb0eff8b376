/*
 * Throws a RuleValidationException whose message formats PadraoRes.NaoLocalizado with the id when
 * the receiver is null.
 */
using Consumer.CommonObjects;
using Consumer.Resources.Services;

namespace Consumer.Services.V20;

public static class ServiceExtensions
{
    public static void ThrowIfNotFound<T>(this object self, T id)
    {
        if (self == null)
            throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, id));
    }
}
