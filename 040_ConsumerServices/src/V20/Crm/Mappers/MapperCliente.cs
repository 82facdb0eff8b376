/*
 * Maps CRMCLIENTE, a per-customer set of CRM figures such as last message, last order, order
 * count, average ticket and average days between orders, to a display model or a DTO, and copies a
 * DTO back. The model adds the name and mobile phone from the related CLIENTE. Only the DTO and
 * the reverse copy carry the preferred product detail code.
 */
using Consumer.ServiceAbstractions.Services.Crm.Clientes;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Crm.Mappers
{
    public static class MapperCliente
    {
        /// <summary>
        /// CLIENTE must be loaded and non-null, because its NOME and FONECELULAR are read without a
        /// null check.
        /// </summary>
        public static CrmClienteModel Map(this CRMCLIENTE source)
        {
            return new CrmClienteModel()
            {
                Codigo = source.CODIGO,
                AtualizadoEm = source.ATUALIZADOEM,
                UltimaMensagemEm = source.ULTIMAMENSAGEMEM,
                BloqueioMensagemEm = source.BLOQUEIOMENSAGEMEM,
                UltimoPedidoEm = source.ULTIMOPEDIDOEM,
                QuantidadePedido = source.QUANTIDADEPEDIDO,
                ValorTicketMedio = source.VALORTICKETMEDIO,
                MediaDiasEntrePedido = source.MEDIADIASENTREPEDIDO,
                Nome = source.CLIENTE.NOME,
                Telefone = source.CLIENTE.FONECELULAR
            };
        }

        public static CrmClienteDto MapDto(this CRMCLIENTE source)
        {
            return new CrmClienteDto()
            {
                Codigo = source.CODIGO,
                AtualizadoEm = source.ATUALIZADOEM,
                UltimaMensagemEm = source.ULTIMAMENSAGEMEM,
                BloqueioMensagemEm = source.BLOQUEIOMENSAGEMEM,
                UltimoPedidoEm = source.ULTIMOPEDIDOEM,
                QuantidadePedido = source.QUANTIDADEPEDIDO,
                ValorTicketMedio = source.VALORTICKETMEDIO,
                MediaDiasEntrePedido = source.MEDIADIASENTREPEDIDO,
                CodigoProdutoDetalhePreferido = source.CODIGOPRODUTODETALHEPREFERIDO,
            };
        }

        /// <summary>
        /// Every column, including CODIGO, is overwritten from the DTO. A partly filled DTO
        /// therefore resets the other figures to that DTO's default values.
        /// </summary>
        public static void Map(this CrmClienteDto source, CRMCLIENTE dest)
        {
            dest.CODIGO = source.Codigo;
            dest.ATUALIZADOEM = source.AtualizadoEm;
            dest.ULTIMAMENSAGEMEM = source.UltimaMensagemEm;
            dest.BLOQUEIOMENSAGEMEM = source.BloqueioMensagemEm;
            dest.ULTIMOPEDIDOEM = source.UltimoPedidoEm;
            dest.QUANTIDADEPEDIDO = source.QuantidadePedido;
            dest.VALORTICKETMEDIO = source.ValorTicketMedio;
            dest.MEDIADIASENTREPEDIDO = source.MediaDiasEntrePedido;
            dest.CODIGOPRODUTODETALHEPREFERIDO = source.CodigoProdutoDetalhePreferido;
        }
    }
}
