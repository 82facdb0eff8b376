/*
 * Maps an NFINFO entity to an NFInfoDto, copying its codes and timestamps and the name of its
 * linked NFTIPO.
 */
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Fiscal.Info
{
    /// <summary>
    /// Extensões da classe de serviço fiscal de info
    /// </summary>
    public static class InfoServiceExtensions
    {
        public static NFInfoDto GerarDto(this InfoService self, NFINFO item)
        {
            return new NFInfoDto()
            {
                Codigo = item.CODIGO,
                InseridoEm = item.INSERIDOEM,
                AlteradoEm = item.ATUALIZADOEM,
                CodNFTipo = item.CODNFTIPO,
                TipoNfNome = item.NFTIPO.NOME,
                CodPedido = item.CODPEDIDO,
                CodReclassificacao = item.CODPRODUTONFRECLAS
            };
        }
    }
}
