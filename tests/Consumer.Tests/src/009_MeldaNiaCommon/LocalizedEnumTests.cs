/*
 * GetLocalizedDescription takes enum descriptions from the resources: Confirmado matches its
 * EnumResource entry and Retirada reads "Pra retirar".
 */
using CALVONO.Common;
using MeldaNia.Common;
using MeldaNia.Resources.Enum;
using Xunit;

namespace Consumer.Tests.MeldaNia
{
    public class LocalizedEnumTests
    {
        [Fact]
        public void StatusDescriptionComesFromEnumResource()
        {
            Assert.Equal(EnumResource.MdPedidoStatus_4_Confirmado, MdPedidoStatusEnum.Confirmado.GetLocalizedDescription());
            Assert.Equal("Pra retirar", TipoCardapio.Retirada.GetLocalizedDescription());
        }
    }
}
