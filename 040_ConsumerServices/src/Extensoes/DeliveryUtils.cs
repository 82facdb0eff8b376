/*
 * Casts the delivery's type code directly to the EntregaTipos enum, so the code must be non-null
 * when this is called.
 */
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Extensoes
{
    public static class DeliveryUtils
    {
        public static EntregaTipos RetornarTipoEntrega(this DELIVERY self) =>
            (EntregaTipos)self.CODIGOTIPOENTREGA.Value;
    }
}
