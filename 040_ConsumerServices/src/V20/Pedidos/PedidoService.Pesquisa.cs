/*
 * Read-only queries over orders: finding an order's type from its number, searching orders with
 * combined filters, listing a client's order history, listing codes waiting to print, working out
 * sale values, and counting orders opened in a month. Each method builds its query against
 * Options.Unit.Pedido, maps entities through Mapper where needed, and returns a SingleResponse or
 * ListResponse. No method lets an exception reach the caller. A ResponseException is logged and
 * its own response is converted; any other exception is logged and wrapped in the response. Only
 * the search retries a failed query.
 */
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.Common.Db;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Repositories.PedidoModels;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Data;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Business;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Consumer.Services.V20.Pedidos
{
    //Pesquisas
    partial class PedidoService
    {
        /// <summary>
        /// The type comes only from the order's number, through PedidoFuncoes.RetornarTipo. A
        /// missing order becomes a DBKeyNotFoundException, which is logged as a plain error message
        /// rather than a full exception.
        /// </summary>
        public SingleResponse<PedidosTipo> SelecionarTipo(int codPedido)
        {
            try
            {
                var numero = Options.Unit.Pedido.SelecionarNumero(codPedido);

                // Throwing here sends the not-found case to its own catch below, ahead of the
                // general handler, so it is logged with WriteError.
                if (numero == null)
                    throw new DBKeyNotFoundException(codPedido.ToString());

                return new SingleResponse<PedidosTipo>(PedidoFuncoes.RetornarTipo(numero.Numero));
            }
            catch (DBKeyNotFoundException ex)
            {
                Logger?.WriteError(ex.Message);
                return new SingleResponse<PedidosTipo>(ex);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<PedidosTipo>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<PedidosTipo>(ex);
            }
        }

        /// <summary>
        /// Builds one filter expression step by step. Each condition after the period is joined
        /// onto Filter with the And extension, so every chosen condition must hold together. It
        /// then adds ordering, an optional limit and related entities before running the query and
        /// mapping each entity to a PedidoDto.
        /// </summary>
        public ListResponse<PedidoDto> Pesquisar(PesquisaPedidoParam param)
        {
            try
            {
                IEnumerable<PEDIDOS> items = null;
                var selectOptions = new EFSelectParam<PEDIDOS>();

                // aplicando as informacoes de filtro no objeto 
                if (param.Periodo != null)
                {
                    // Both bounds are inclusive, so an order opened exactly at Termino is still
                    // returned.
                    selectOptions.Filter = r => r.DATAABERTURA >= param.Periodo.Inicio && r.DATAABERTURA <= param.Periodo.Termino;
                }
                // aplicando os filtros de situacoes conforme passado na requisicao
                switch (param.Situacao)
                {
                    // Ativo means not deleted, and Aberto also requires no closing date. Fechado
                    // checks only the closing date, so an order that is both closed and deleted
                    // still matches. Cancelado means deleted. Any other situation value adds no
                    // condition.
                    case SituacoesPedidoParam.Ativo:
                        selectOptions.Filter = selectOptions.Filter.And(r => r.DATADELETE == null);
                        break;
                    case SituacoesPedidoParam.Aberto:
                        selectOptions.Filter = selectOptions.Filter.And(r => r.DATAFECHAMENTO == null && r.DATADELETE == null);
                        break;
                    case SituacoesPedidoParam.Fechado:
                        selectOptions.Filter = selectOptions.Filter.And(r => r.DATAFECHAMENTO != null);
                        break;
                    case SituacoesPedidoParam.Cancelado:
                        selectOptions.Filter = selectOptions.Filter.And(r => r.DATADELETE != null);
                        break;
                }

                //Aplicando o filtro tipos de pedidos conforme passado na requisicao
                if (param.Tipo.HasValue)
                {
                    // The numeric value of the Tipo enum is used as a bound on NUMERO. For Comanda
                    // the number must be at least that value; for Mesa it must be equal. Both also
                    // exclude orders whose TAG contains either of the two listed markers. Every
                    // other type only requires an exact number match.
                    int numero = (int)param.Tipo.Value;

                    switch (param.Tipo)
                    {
                        case PedidosTipo.Comanda:
                            selectOptions.Filter = selectOptions.Filter.And(r => r.NUMERO >= numero && !r.TAG.Contains("M-NV") && !r.TAG.Contains("M-C"));
                            break;
                        case PedidosTipo.Mesa:
                            selectOptions.Filter = selectOptions.Filter.And(r => r.NUMERO == numero && !r.TAG.Contains("M-NV") && !r.TAG.Contains("M-C"));
                            break;
                        default:
                            selectOptions.Filter = selectOptions.Filter.And(r => r.NUMERO == numero);
                            break;
                    }
                }

                // Filtros being null or empty skips this step, because a null count is not greater
                // than zero. A null result from CriarFiltroPesquisa adds nothing.
                if (param.Filtros?.Count > 0)
                {
                    var filterFilter = CriarFiltroPesquisa(param.Filtros);

                    if (filterFilter != null)
                    {
                        selectOptions.Filter = selectOptions.Filter.And(filterFilter);
                    }
                }

                // Orders are sorted by CODIGO ascending unless OrderCodigo asks for Descending.
                selectOptions.Order = r => r.OrderBy(s => s.CODIGO);
                if (param.OrderCodigo == SortDirections.Descending)
                {
                    selectOptions.Order = r => r.OrderByDescending(s => s.CODIGO);
                }

                // A Take of zero or less leaves the row limit unset, so every matching order is
                // returned.
                if (param.Take > 0)
                {
                    selectOptions.Take = param.Take;
                }

                // The contacts, the creator user and that user's contacts, the delivery and its
                // address, and the delivery group are requested as includes with the same query.
                selectOptions.SelectOptions.Includes.Add(r => r.CONTATOS);
                selectOptions.SelectOptions.Includes.Add(r => r.CONTATOSCOLABORADOR);
                selectOptions.SelectOptions.Includes.Add(r => r.USUARIOCRIADOR);
                selectOptions.SelectOptions.Includes.Add(r => r.USUARIOCRIADOR.CONTATOS);
                selectOptions.SelectOptions.Includes.Add(r => r.DELIVERY);
                selectOptions.SelectOptions.Includes.Add(r => r.DELIVERY.ENDERECODB);
                selectOptions.SelectOptions.Includes.Add(r => r.PEDIDOGRUPOENTREGA);

                // A failed query is logged and then retried once, after blocking the current
                // thread for five seconds. If the retry also throws, the outer catch turns that
                // exception into the response.
                try
                {
                    items = Options.Unit.Pedido.Select(selectOptions);
                }
                catch(Exception ex)
                {
                    Logger?.WriteException(ex);

                    Task.Delay(TimeSpan.FromSeconds(5)).Wait();

                    items = Options.Unit.Pedido.Select(selectOptions);
                }

                var itensMapeados = new List<PedidoDto>();
                foreach (var item in items)
                {
                    var modelo = Mapper.Map(item);

                    itensMapeados.Add(modelo);
                }


                return new ListResponse<PedidoDto>(itensMapeados);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                return ex.Response.ToListResponse<PedidoDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new ListResponse<PedidoDto>(ex);
            }
        }

        /// <summary>
        /// Returns the client's non-deleted orders, newest CODIGO first, up to QuantidadeSelecao
        /// rows. ApenasFinalizados narrows the result to orders with a closing date, and each
        /// entity goes through Mapper.MapPedidoHistorico.
        /// </summary>
        public ListResponse<HistoricoPedidoModel> ListarHistorico(int codCliente, ListagemHistoricoParam param)
        {
            try
            {
                HistoricoPedidoModel modelo;
                var selectOptions = new EFSelectParam<PEDIDOS>();

                selectOptions.Filter = r => r.CODIGOCONTATOCLIENTE == codCliente && r.DATADELETE == null;

                if(param.ApenasFinalizados)
                {
                    selectOptions.Filter = selectOptions.Filter.And(r => r.DATAFECHAMENTO != null);
                }

                selectOptions.Order = r => r.OrderByDescending(s => s.CODIGO);
                // Take is set whatever its value, unlike in Pesquisar, where only positive values
                // are applied.
                selectOptions.Take = param.QuantidadeSelecao;

                var listaMapeada = new List<HistoricoPedidoModel>();
                foreach (var item in Options.Unit.Pedido.Select(selectOptions))
                {
                    modelo = Mapper.MapPedidoHistorico(item);

                    listaMapeada.Add(modelo);
                }

                return new ListResponse<HistoricoPedidoModel>(listaMapeada);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                return ex.Response.ToListResponse<HistoricoPedidoModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new ListResponse<HistoricoPedidoModel>(ex);
            }
        }

        /// <summary>
        /// Order codes come straight from the repository's own query, with no filter or mapping in
        /// this method.
        /// </summary>
        public ListResponse<int> ListarAguardandoImpressao()
        {
            try
            {
                return new ListResponse<int>(Options.Unit.Pedido.ListarCodigoAguardandoImpressao());
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                return ex.Response.ToListResponse<int>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new ListResponse<int>(ex);
            }
        }

        /// <summary>
        /// Loads the order through SelecionarValidacaoInternal with false as its second argument,
        /// and copies the people count and the items total. A null items total becomes 0. Service,
        /// delivery, IVA and both discounts are copied only when greater than zero, so a zero or
        /// null value leaves them null in the result.
        /// </summary>
        public SingleResponse<ValolesVendaModel> SelecionarValores(int codPedido)
        {
            try
            {
                var pedido = SelecionarValidacaoInternal(codPedido, false);

                var retorno = new ValolesVendaModel
                {
                    QuantidadePessoas = pedido.QUANTIDADEPESSOAS,
                    ValorItens = pedido.VALORTOTALITENS ?? 0,
                };

                if (pedido.TOTALSERVICO > 0)
                {
                    retorno.ValorServico = pedido.TOTALSERVICO;
                }

                if (pedido.VALORENTREGA > 0)
                {
                    retorno.ValorEntrega = pedido.VALORENTREGA;
                }

                if (pedido.VALORIVA > 0)
                {
                    retorno.ValorIva = pedido.VALORIVA;
                }

                if (pedido.TOTALDESCONTO > 0)
                {
                    retorno.ValorDesconto = pedido.TOTALDESCONTO;
                }
                if (pedido.TOTALDESCONTOICMSDESON > 0)
                {
                    retorno.ValorDescontoIcmsDeson = pedido.TOTALDESCONTOICMSDESON;
                }

                // A stored VALORTOTAL is always used as it is. Only when it is null is the total
                // rebuilt from the parts. Example: items 100, service 10, delivery 5, no IVA,
                // discount 8 and ICMS deson discount 2 give 100 + 10 + 5 + 0 - (8 + 2) = 105.
                if (pedido.VALORTOTAL.HasValue)
                {
                    retorno.ValorTotal = pedido.VALORTOTAL.Value;
                }
                else
                {
                    retorno.ValorTotal = retorno.ValorItens + (retorno.ValorServico ?? 0) + (retorno.ValorEntrega ?? 0) + (retorno.ValorIva ?? 0) - ((retorno.ValorDesconto ?? 0) + (retorno.ValorDescontoIcmsDeson ?? 0));
                }

                return new SingleResponse<ValolesVendaModel>(retorno);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                return ex.Response.ToSingleResponse<ValolesVendaModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<ValolesVendaModel>(ex);
            }
        }

        /// <summary>
        /// Counts orders whose opening time falls inside the given month, inclusive at both ends.
        /// An invalid year or month makes the DateTime constructor throw
        /// ArgumentOutOfRangeException, which the general catch returns inside the response.
        /// </summary>
        public SingleResponse<int> ContarPedidoMes(int ano, int mes)
        {
            try
            {
                // The range runs from the start of day 1 to the last minute of the month's final
                // day, as given by the date extensions. For month 2 of a leap year the end falls
                // on day 29.
                var inicio = new DateTime(ano, mes, 1).RetornarPrimeiroMinutoDoDia();
                var termino = inicio.RetornarUltimoDiaDoMes().RetornarUltimoMinutoDoDia();
                // EFFilterParam carries only the filter, since a count needs no ordering, limit or
                // includes.
                var selectOptions = new EFFilterParam<PEDIDOS>();
                selectOptions.Filter = r => r.DATAABERTURA >= inicio && r.DATAABERTURA <= termino;

                return new SingleResponse<int>(Options.Unit.Pedido.Count(selectOptions));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                return ex.Response.ToSingleResponse<int>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<int>(ex);
            }
        }

    }
}
