/*
 * Converts order and delivery database entities into the service's models and back. Each
 * entity-to-model method starts from MapObject's automatic copy and then sets the fields whose
 * names or meaning differ. MapBase fills the fields shared by the full, view and summary order
 * models, and derives type, situation and duration through PedidoFuncoes. The reverse methods copy
 * onto an existing entity with CopyPropertiesTo and then set the renamed columns. Mapping a full
 * order also maps its delivery, when present, through the delivery overload.
 */
using Consumer.CommonObjects;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Business;
using CALVONO.Consumer.Data.Entities;
using EntITY = CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Pedidos
{
    public static class Mapper
    {
        /// <summary>
        /// Callers run this right after MapObject, so its assignments overwrite whatever the
        /// automatic copy set for these fields. When a creator user is set, its CONTATOS row is
        /// read without a null check.
        /// </summary>
        private static void MapBase(EntITY.PEDIDOS source, PedidoBase basePed)
        {
            basePed.Observacao = source.NOME;
            // An order is active only while it has neither a deletion date nor a closing date;
            // either one makes it inactive.
            basePed.Ativo = !source.DATADELETE.HasValue && !source.DATAFECHAMENTO.HasValue;

            basePed.TipoEnum = PedidoFuncoes.RetornarTipo(source.NUMERO);
            basePed.OrigemEnum = (PedidoOrigens)source.CODIGOPEDIDOORIGEM;
            basePed.SituacaoEnum = PedidoFuncoes.RetornarSituacao(source);

            basePed.Duracao = PedidoFuncoes.CalcularDuracao(source);
            // Duracao is assigned first because the text form is built from it.
            basePed.DuracaoTexto = PedidoFuncoes.RetornarDuracaoTexto(basePed.Duracao);

            basePed.AbertoEm = source.DATAABERTURA;
            basePed.FechadoEm = source.DATAFECHAMENTO;
            basePed.ExcluidoEm = source.DATADELETE;

            basePed.EmFechamento = source.CONTASOLICITADA == OpcoesSN.Sim;

            // Both names default to Siglas.NaoDefinido and are replaced only when the related row
            // is present.
            basePed.NomeUsuarioCriador = Siglas.NaoDefinido;
            if (source.USUARIOCRIADOR != null)
            {
                basePed.NomeUsuarioCriador = source.USUARIOCRIADOR.CONTATOS.NOME;
            }

            basePed.NomeColaborador = Siglas.NaoDefinido;
            if (source.CONTATOSCOLABORADOR != null)
            {
                basePed.NomeColaborador = source.CONTATOSCOLABORADOR.NOME;
            }

            basePed.QuantidadePessoas = source.QUANTIDADEPESSOAS;
        }

        /// <summary>
        /// Builds the full order model. A null NOTAEMITIDA counts as not issued, and only the value
        /// 1 counts as issued; null version numbers become 0.
        /// </summary>
        public static PedidoDto Map(this EntITY.PEDIDOS source)
        {
            var dto = source.MapObject<PedidoDto>();
            MapBase(source, dto);

            dto.ValorServico = source.TOTALSERVICO;
            dto.ValorDesconto = source.TOTALDESCONTO;
            dto.ValorDescontoIcmsDeson = source.TOTALDESCONTOICMSDESON;
            dto.ValorTotalItens = source.VALORTOTALITENS;

            dto.PossuiNotaEmitida = (source.NOTAEMITIDA ?? 0) == 1;
            dto.SolicitouImpressao = source.IMPRESSAOSOLICITADA == OpcoesSN.Sim;

            dto.VersaoRegistro = source.VERSAOREG ?? 0;
            dto.VersaoSincronizada = source.VERSAOSINC ?? 0;

            // The nested delivery, the delivery group code and the customer name are set only when
            // the related row exists; otherwise they keep what MapObject gave them.
            if (source.DELIVERY != null)
            {
                dto.DeliveryDto = Map(source.DELIVERY);
            }

            if (source.PEDIDOGRUPOENTREGA != null)
            {
                dto.CodigoGrupoEntrega = source.PEDIDOGRUPOENTREGA.CODIGOGRUPOENTREGA;
            }

            if (source.CONTATOS != null)
            {
                dto.NomeCliente = source.CONTATOS.NOME;
            }

            return dto;
        }

        /// <summary>
        /// CopyPropertiesTo runs first so the explicit assignments after it win for the renamed
        /// columns. Booleans are stored as 1/0 or as the Sim/Nao options.
        /// </summary>
        public static void Map(this PedidoDto source, EntITY.PEDIDOS dest)
        {
            source.CopyPropertiesTo(dest);

            dest.CODIGOPEDIDOORIGEM = (int) source.OrigemEnum;
            dest.DATAABERTURA = source.AbertoEm;
            dest.DATAFECHAMENTO = source.FechadoEm;
            dest.DATADELETE = source.ExcluidoEm;

            // Propriedade Name no Banco de Dados
            dest.NOME = source.Observacao;

            dest.TOTALSERVICO = source.ValorServico;
            dest.TOTALDESCONTO = source.ValorDesconto;

            dest.NOTAEMITIDA = (short)(source.PossuiNotaEmitida ? 1 : 0);
            dest.CONTASOLICITADA = source.EmFechamento ? OpcoesSN.Sim : OpcoesSN.Nao;
            dest.IMPRESSAOSOLICITADA = source.SolicitouImpressao ? OpcoesSN.Sim : OpcoesSN.Nao;
            dest.CODIGOCONTATOCLIENTE = source.CodigoContatoCliente;
        }

        /// <summary>
        /// Used for order views. The order is editable only while its situation is Aberto, and the
        /// digital menu password becomes an empty string when there is no PEDIDOCARDAPIO row.
        /// </summary>
        public static PedidoVisaoModel MapPedidoVisao(this EntITY.PEDIDOS source)
        {
            var dto = source.MapObject<PedidoVisaoModel>();
            MapBase(source, dto);

            dto.OrigemIntegracao = PedidoFuncoes.VerificarIntegracao(dto.OrigemEnum);
            dto.Editavel = dto.SituacaoEnum == PedidoSituacoes.Aberto;

            dto.QuantidadePessoas = source.QUANTIDADEPESSOAS;
            dto.CardapioDigitalSenha = source.PEDIDOCARDAPIO != null ? source.PEDIDOCARDAPIO.SENHA : "";

            return dto;
        }

        /// <summary>
        /// Skips MapBase and sets only the observation, the closing request, the menu password and
        /// the customer label. Unlike MapPedidoVisao, a missing menu row leaves the password null.
        /// </summary>
        public static PedidoMobileModel MapPedidoMobile(this EntITY.PEDIDOS source)
        {
            var dto = source.MapObject<PedidoMobileModel>();

            dto.Observacao = source.NOME;
            dto.EmFechamento = source.CONTASOLICITADA == OpcoesSN.Sim;
            dto.CardapioDigitalSenha = source.PEDIDOCARDAPIO?.SENHA;

            if (source.CONTATOS != null)
            {
                dto.NomeTelefoneCliente = source.CONTATOS.NomeTelefone;
            }

            return dto;
        }

        public static PedidoResumoModel MapPedidoResumo(this EntITY.PEDIDOS source)
        {
            var resumoModel = source.MapObject<PedidoResumoModel>();
            MapBase(source, resumoModel);
            resumoModel.Editavel = resumoModel.SituacaoEnum == PedidoSituacoes.Aberto;

            // A summary whose ValorTotal was not filled by MapObject is marked as not calculated
            // and falls back to the entity's ValorFinal.
            if (resumoModel.ValorTotal == null)
            {
                resumoModel.Calculado = false;
                resumoModel.ValorTotal = source.ValorFinal;
            }

            return resumoModel;
        }

        /// <summary>
        /// History entries take the automatic copy plus the closing date.
        /// </summary>
        public static HistoricoPedidoModel MapPedidoHistorico(this EntITY.PEDIDOS source)
        {
            var dto = source.MapObject<HistoricoPedidoModel>();
            dto.FechadoEm = source.DATAFECHAMENTO;
            return dto;
        }

        #region Delivery

        /// <summary>
        /// A missing delivery type code defaults to Entrega. Coordinates come from the linked
        /// address row only when that row exists.
        /// </summary>
        public static DeliveryDto Map(this EntITY.DELIVERY source)
        {
            var dto = source.MapObject<DeliveryDto>();

            if (source.CODIGOTIPOENTREGA.HasValue)
                dto.TipoEntregaEnum = (EntregaTipos)source.CODIGOTIPOENTREGA.Value;
            else
                dto.TipoEntregaEnum = EntregaTipos.Entrega;

            if(source.ENDERECODB != null)
            {
                dto.Lat = source.ENDERECODB.LAT;
                dto.Lon = source.ENDERECODB.LON;
            }

            return dto;
        }

        public static void Map(this DeliveryDto source, EntITY.DELIVERY dest) => source.CopyPropertiesTo(dest);

        /// <summary>
        /// Editability is read from the parent order through PEDIDOS: the delivery is editable only
        /// when that order is neither closed nor deleted, the same rule MapBase uses for Ativo.
        /// </summary>
        public static DeliveryInfoModel MapDeliveryInfo(this EntITY.DELIVERY source)
        {
            var dto = source.MapObject<DeliveryInfoModel>();

            dto.CodigoCliente = source.CODIGOCONTATO;
            if (source.CODIGOTIPOENTREGA.HasValue)
                dto.TipoEntregaEnum = (EntregaTipos)source.CODIGOTIPOENTREGA.Value;
            else
                dto.TipoEntregaEnum = EntregaTipos.Entrega;

            dto.Editavel = !source.PEDIDOS.DATAFECHAMENTO.HasValue && !source.PEDIDOS.DATADELETE.HasValue;

            // The expected delivery time is copied only for scheduled deliveries; otherwise
            // AgendadoPara keeps what MapObject set.
            if (source.AGENDADO)
            {
                dto.AgendadoPara = source.ENTREGAPREVISTAEM;
            }

            return dto;
        }

        public static EnderecoDeliveryModel MapEnderecoDelivery(this EntITY.DELIVERY source)
        {
            var enderecoModel = source.MapObject<EnderecoDeliveryModel>();
            enderecoModel.Codigo = source.CODIGOENDERECO;
            enderecoModel.Logradouro = source.ENDERECO;

            enderecoModel.Latitude = source.ENDERECODB?.LAT;
            enderecoModel.Longitude = source.ENDERECODB?.LON;

            return enderecoModel;
        }
        
        /// <summary>
        /// Here a missing type code defaults to Retirar, while the other delivery mappings default
        /// to Entrega. The start time is the parent order's opening date.
        /// </summary>
        public static StatusDeliveryModel MapStatusDelivery(this DELIVERY source)
        {
            return new StatusDeliveryModel
            {
                TipoEntrega = (EntregaTipos)source.CODIGOTIPOENTREGA.GetValueOrDefault((short)EntregaTipos.Retirar),
                StatusAtual = source.STATUS,
                IniciadoEm = source.PEDIDOS.DATAABERTURA,
                PreparoIniciadoEm = source.PREPAROINICIADOEM,
                ProntoParaRetiradaEm = source.PRONTOPARARETIRADAEM,
                SaiuEntregaEm = source.SAIUENTREGAEM,
                EntregueEm = source.ENTREGUEEM
            };
        }
        #endregion
    }
}
