using Consumer.Resources.Services;
using Xunit;

namespace Consumer.Tests.Resources
{
    public class ResourceTests
    {
        [Fact]
        public void DesignerClassesReadTheirEmbeddedStrings()
        {
            Assert.Equal("Pedido > {0} - STATUS: {1} Para: {2}", PedidoServiceRes.PedidoXStatus);
            Assert.Equal("SalvoComSucesso", PadraoRes.SalvoComSucesso);
        }
    }
}
