/*
 * Lists order origins; Validar converts one with EnumHelper.GetDescription before the coupon
 * lookup.
 */
using System.ComponentModel;

namespace CALVONO.Common.Services
{
    public enum OrigensPedido
    {
        [Description("Consumer")]
        Consumer = 0,

        /// <summary>
        /// MeldaNia is implicitly numbered 1, following Consumer = 0.
        /// </summary>
        [Description("MeldaNia")]
        MeldaNia
    }
}
