using CALVONO.Common;
using MeldaNia.Common;
using Xunit;

namespace Consumer.Tests.MeldaNia
{
    public class LocalizedEnumTests
    {
        [Fact]
        public void StatusDescriptionComesFromEnumResource()
        {
            Assert.Equal("MdPedidoStatus_4_Confirmado", MdPedidoStatusEnum.Confirmado.GetLocalizedDescription());
            Assert.Equal("MdPedidoStatus_8_Cancelado", MdPedidoStatusEnum.RejeitadoCancelado.GetLocalizedDescription());
            Assert.Equal("Pra retirar", TipoCardapio.Retirada.GetLocalizedDescription());
        }
    }
}
