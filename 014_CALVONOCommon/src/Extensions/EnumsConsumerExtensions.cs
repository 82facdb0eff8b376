namespace CALVONO.Common.Extensions
{
    /// <summary>
    /// Extensões de conversão de Enums entre CALVONO.Consumer e CALVONO.Monthub
    /// </summary>
    public static class EnumsConsumerExtensions
    {
        /// <summary>
        /// Extensão que retorna PlataformaVendaProdutos de acordo com o parâmetro
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static PlataformaVendaProdutos ObterPlataforma(this PedidoOrigens self)
        {
            PlataformaVendaProdutos plataforma;
            // Only three origins have a platform of their own. Every other value, including an
            // undefined numeric cast, maps to Online.
            switch (self)
            {
                case PedidoOrigens.Desktop:
                    plataforma = PlataformaVendaProdutos.DesktopPdv;
                    break;
                case PedidoOrigens.ComandaMobile:
                    plataforma = PlataformaVendaProdutos.ComandaMobile;
                    break;
                case PedidoOrigens.CardapioDigital:
                    plataforma = PlataformaVendaProdutos.CardapioDigital;
                    break;
                default:
                    plataforma = PlataformaVendaProdutos.Online;
                    break;
            }

            return plataforma;
        }

    }
}
