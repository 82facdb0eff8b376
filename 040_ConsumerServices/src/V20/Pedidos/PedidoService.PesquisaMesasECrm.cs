/*
 * Answers questions about orders: which operations an order allows, whether it is still active,
 * which configured table numbers are open or free, and which non-deleted orders match CRM date
 * filters. All four methods wrap their work in try/catch blocks that log when a Logger is set and
 * return failures as responses. Three of them also turn a ResponseException into a response of
 * their own type. The first two load the order through SelecionarValidacaoInternal. The table
 * listing matches the configured numbers against the open orders read from the unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.Services.Extensoes;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Extensions;

namespace Consumer.Services.V20.Pedidos
{
    public partial class PedidoService
    {
        /// <summary>
        /// Starts from whatever flags a new OperacaoPermitidaPedido holds, and the branches below
        /// only turn flags off, apart from PermiteEnviarAppEntregador and EmFechamento. A flag not
        /// touched below keeps its constructor value.
        /// </summary>
        public SingleResponse<OperacaoPermitidaPedido> VerificarOperacaoPermitida(int codPedido)
        {
            try
            {
                OperacaoPermitidaPedido retorno = new OperacaoPermitidaPedido();
                PedidoVisaoModel pedido = Mapper.MapPedidoVisao(this.SelecionarValidacaoInternal(codPedido, false));

                // A closed or deleted order of any type loses delete and recalculate. For a Mesa
                // this also makes the check further down false, so a closed or deleted Mesa never
                // gets the app delivery flag set here.
                if (pedido.ExcluidoEm.HasValue || pedido.FechadoEm.HasValue)
                {
                    retorno.PermiteExcluir = false;
                    retorno.PermiteRecalcular = false;
                }

                // Mesa orders lose condensed bill printing, item transfer and slip printing, while
                // the two comanda kinds lose only the first two.
                if (pedido.TipoEnum == CALVONO.Common.PedidosTipo.Mesa)
                {
                    retorno.ImprimirContaResumida = false;
                    retorno.TransferirItens = false;
                    retorno.ImprimirFicha = false;

                    if (retorno.PermiteExcluir && retorno.PermiteRecalcular) //Só permite enviar item para o aplicativo do entregador se o pedido corrente estiver ativo e com operações permitidas
                    {
                        var configs = ConfiguracaoFlyweight.GetAppEntregadorConfig();
                        // Takes the config's Ativo value as it is, so an open Mesa with the
                        // feature switched off gets false here.
                        retorno.PermiteEnviarAppEntregador = configs.Ativo;
                    }

                }
                else if (pedido.TipoEnum == CALVONO.Common.PedidosTipo.PedidoComanda || pedido.TipoEnum == CALVONO.Common.PedidosTipo.Comanda)
                {
                    retorno.ImprimirContaResumida = false;
                    retorno.TransferirItens = false;
                }

                // Copied for every order type, whether closed or not.
                retorno.EmFechamento = pedido.EmFechamento;

                return new SingleResponse<OperacaoPermitidaPedido>(retorno);
            }
            catch (ResponseException rex)
            {
                if (Logger != null)
                    this.Logger?.WriteResponse(rex.Response);

                return rex.Response.ToSingleResponse<OperacaoPermitidaPedido>();
            }
            catch (Exception ex)
            {
                if (Logger != null)
                    this.Logger?.WriteException(ex);

                return new SingleResponse<OperacaoPermitidaPedido>(ex);
            }
        }

        /// <summary>
        /// Both checks always run, and either failure makes the result false. The checks' own
        /// messages are dropped, leaving only the bool.
        /// </summary>
        public SingleResponse<bool> VerificarAtivo(int codPedido)
        {
            try
            {
                bool success = true;
                var pedido = this.SelecionarValidacaoInternal(codPedido, false);

                if (!pedido.VerificarFechado().Success)
                {
                    success = false;
                }

                if (!pedido.VerificarExcluido().Success)
                {
                    success = false;
                }

                return new SingleResponse<bool>(success);
            }
            catch (ResponseException rex)
            {
                if (Logger != null)
                    this.Logger?.WriteResponse(rex.Response);

                return rex.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                if (Logger != null)
                    this.Logger?.WriteException(ex);

                return new SingleResponse<bool>(ex);
            }
        }

        public SingleResponse<Mesas> ListarMesas(int? numeroMesaOuComanda = null)
        {
            try
            {
                var retorno = new Mesas { MesasAbertas = new List<MesasAbertas>(), MesasDisponiveis = new List<MesasDisponiveis>() };

                var configsMesas = ConfiguracaoFlyweight.GetPedidoConfig();
                // Loaded once and then searched in memory for each configured number.
                var listaRetorno = Options.Unit.Pedido.ListarMesasOuComandasAbertos();

                // Every configured number ends up in exactly one of the two lists: open or
                // available. Numbers not in the configuration are never listed, even if an open
                // order uses them. A filter number keeps only its own configured number.
                foreach (var numero in configsMesas.NumerosDisponiveis.Where(n => !numeroMesaOuComanda.HasValue || n == numeroMesaOuComanda))
                {
                    // An order matches a number through its own NUMERO or through any of its
                    // PEDIDOMESAS entries, and the first matching order wins.
                    var pedidoAberto = listaRetorno.FirstOrDefault(p => p.NUMERO == numero || p.PEDIDOMESAS.Any(pm => pm.NUMERO == numero));
                    if (pedidoAberto == null)
                    {
                        var mesaAberta = new MesasDisponiveis
                        {
                            Numero = numero,
                        };

                        retorno.MesasDisponiveis.Add(mesaAberta);
                    }
                    else
                    {
                        // Numero comes from the order, not from the loop. If configured table 5 is
                        // joined to an order whose NUMERO is 3, the entry for 5 shows Numero 3 and
                        // that order's code, so one order can appear once per configured table it
                        // covers. Nome falls back to the contact's name when the order's name is
                        // blank.
                        var mesaAberta = new MesasAbertas
                        {
                            CodigoPedido = pedidoAberto.CODIGO,
                            Numero = CALVONO.Common.Helper.ToInt32(pedidoAberto.NUMERO),
                            ContaSolicitada = pedidoAberto.CONTASOLICITADA == "S",
                            DataAbertura = pedidoAberto.DATAABERTURA,
                            Nome = !string.IsNullOrWhiteSpace(pedidoAberto.NOME) ? pedidoAberto.NOME : pedidoAberto.CONTATOS?.NOME,
                            ValorTotal = pedidoAberto.ValorFinal,
                            ProcessandoNovosItens = pedidoAberto.TAG == "M-P2" || pedidoAberto.TAG == "M-NV"
                        };

                        retorno.MesasAbertas.Add(mesaAberta);
                    }
                }

                return new SingleResponse<Mesas>(retorno);
            }
            catch (Exception ex)
            {
                // This method has no separate ResponseException branch, so such an exception also
                // ends here and becomes a plain exception response.
                if (Logger != null)
                    this.Logger?.WriteException(ex);

                return new SingleResponse<Mesas>(ex);
            }
        }

        public ListResponse<PedidoCrmModel> PesquisarInfoCrm(PesquisaCrmParam param)
        {
            try
            {
                // Deleted orders are always excluded, and each supplied filter is ANDed on top of
                // that.
                var select = new CALVONO.Common.Data.EF.Patterns.V2.Repositories.EFSelectParam<CALVONO.Consumer.Data.Entities.PEDIDOS>();
                select.Filter = r => r.DATADELETE == null;
                // Both ends are inclusive: a range from the 1st to the 10th keeps orders opened at
                // exactly either moment.
                if (param.Abertura != null)
                    select.Filter = select.Filter.And(r => r.DATAABERTURA >= param.Abertura.Inicio && r.DATAABERTURA <= param.Abertura.Termino);
                // Orders with no closing date fail this comparison, so giving a closing range
                // keeps only orders that have been closed.
                if (param.Fechamento != null)
                    select.Filter = select.Filter.And(r => r.DATAFECHAMENTO >= param.Fechamento.Inicio && r.DATAFECHAMENTO <= param.Fechamento.Termino);

                if (param.SomenteComClientes)
                    select.Filter = select.Filter.And(r => r.CODIGOCONTATOCLIENTE != null);

                // Only the order code and the client code are projected. The client code stays
                // null for orders without a client when SomenteComClientes is false.
                return new ListResponse<PedidoCrmModel>(Options.Unit.Pedido.Select(select)
                    .Select(r => new PedidoCrmModel
                    {
                        CodigoPedido = r.CODIGO,
                        CodigoCliente = r.CODIGOCONTATOCLIENTE
                    }).ToList());
            }
            catch (ResponseException rex)
            {
                if (Logger != null)
                    this.Logger?.WriteResponse(rex.Response);

                return rex.Response.ToListResponse<PedidoCrmModel>();
            }
            catch (Exception ex)
            {
                if (Logger != null)
                    this.Logger?.WriteException(ex);

                return new ListResponse<PedidoCrmModel>(ex);
            }
        }
    }
}
