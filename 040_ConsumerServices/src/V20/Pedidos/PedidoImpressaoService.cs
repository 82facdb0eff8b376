/*
 * Manages the print rows of orders (PEDIDOIMPRESSAO) through the unit of work's PedidoImpressao
 * repository. It creates rows, lists and searches them, and moves them through the situations
 * Cadastrado, Autorizado, Processado and Cancelado. Before inserting, the creation paths check
 * whether a pending or authorized row already exists for the same order, type and origin, and they
 * skip the duplicate. A manual print also cancels the open automatic rows of its type.
 * Authorization stamps AUTORIZADOEM with server time, and ListarPendentes sorts by that field
 * first. Public methods catch exceptions and return them as response objects; the private helpers
 * throw and rely on those wrappers.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Consumer.Common.Db;
using CALVONO.Common.Data;

using Consumer.ServiceAbstractions.Services.Pedidos.PedidoImpressaoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;

namespace Consumer.Services.V20.Pedidos
{
    public class PedidoImpressaoService : ServiceUnit, IPedidoImpressaoService
    {
        /// <summary>
        /// Registra log de impressão duplicada
        /// </summary>
        private string RegistrarImpressaoExistente(int codPedido, TiposImpressao tipo, OrigensImpressao origem)
        {
            // The same text is written to the log and returned. Criar puts it in its response,
            // while CriarCombinada discards it.
            string mensagem = $"Pedido {codPedido} possui impressão do tipo {tipo} com origem {origem}.";
            Logger?.WriteInfo(mensagem);
            return mensagem;
        }

        /// <summary>
        /// Verifica se existe entrada de impressão pendente ou autorizada
        /// </summary>
        private bool VerificarImpressaoPendenteInternal(int codPedido, short codTipo, short codOrigem)
        {
            // Only Cadastrado and Autorizado count as open, so a row that is Processado or
            // Cancelado never blocks a new print of the same order, type and origin.
            short[] tipos = new short[] { (short)SituacoesImpressao.Cadastrado, (short)SituacoesImpressao.Autorizado };

            var filtro = new EFFilterParam<PEDIDOIMPRESSAO>
            {
                Filter = r => r.CODIGOPEDIDO == codPedido && r.CODIGOTIPOIMPRESSAO == codTipo && r.CODIGOORIGEMIMPRESSAO == codOrigem && tipos.Contains(r.CODIGOSITUACAOIMPRESSAO),
            };

            return Options.Unit.PedidoImpressao.Exists(filtro);
        }

        /// <summary>
        /// Returns at most qtd authorized rows of any origin except Manual. They are ordered oldest
        /// authorization first, and ties fall back to SEQUENCIA and then CODIGO. Nothing here
        /// changes their situation, so the same rows keep coming back until another method moves
        /// them out of Autorizado.
        /// </summary>
        public ListResponse<ImpressaoPedidoModel> ListarPendentes(int qtd)
        {
            try
            {
                var listRetorno = new List<ImpressaoPedidoModel>();

                var filtro = new EFSelectParam<PEDIDOIMPRESSAO>
                {
                    Take = qtd,
                    Filter = r => r.CODIGOSITUACAOIMPRESSAO == (short)SituacoesImpressao.Autorizado && r.CODIGOORIGEMIMPRESSAO != (short)OrigensImpressao.Manual,
                    Order = r => r.OrderBy(o => o.AUTORIZADOEM).ThenBy(o => o.SEQUENCIA).ThenBy(o => o.CODIGO)
                };

                foreach (var item in Options.Unit.PedidoImpressao.Select(filtro))
                {
                    var dto = MapperPedidoImpressao.Map(item);
                    listRetorno.Add(dto);
                }

                var response = new ListResponse<ImpressaoPedidoModel>(listRetorno);
                return response;
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToListResponse<ImpressaoPedidoModel>();
            }
            catch (DataException ex)
            {
                Logger?.WriteException(ex);
                // Database failures go through DbErrorHandler, which turns them into a response.
                // Other exception types are only wrapped directly.
                return DbErrorHandler.HandleException(ex).ToListResponse<ImpressaoPedidoModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ImpressaoPedidoModel>(ex);
            }
        }

        /// <summary>
        /// The lookup is synchronous and the result is wrapped in Task.FromResult. Only Codigo and
        /// CodigoPedido are copied into the DTO.
        /// </summary>
        public async Task<SingleResponse<ImpressaoPedidoDto>> SelecionarAsync(int codImpressao)
        {
            try
            {
                var entity = Options.Unit.PedidoImpressao.Find(codImpressao);

                if (entity == null)
                {
                    // A missing key is thrown and caught in the catch below. It is logged as an
                    // error message rather than as an exception, and returned inside the response.
                    throw new DBKeyNotFoundException(codImpressao.ToString());
                }

                var dto = new ImpressaoPedidoDto { Codigo = entity.CODIGO, CodigoPedido = entity.CODIGOPEDIDO };
                return await Task.FromResult(new SingleResponse<ImpressaoPedidoDto>(dto));
            }
            catch (DBKeyNotFoundException ex)
            {
                Logger?.WriteError(ex.Message);
                return new SingleResponse<ImpressaoPedidoDto>(ex);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ImpressaoPedidoDto>(ex);
            }
        }

        /// <summary>
        /// Only the period (INSERIDOEM), the order by code and the paging of the param apply to print rows.
        /// </summary>
        public async Task<ListResponse<ImpressaoPedidoModel>> PesquisarAsync(PesquisaPedidoParam param)
        {
            try
            {
                var filtro = new EFSelectParam<PEDIDOIMPRESSAO>
                {
                    Skip = param.Skip,
                    Take = param.Take,
                    Order = r => r.OrderBy(o => o.CODIGO)
                };
                // Without a Periodo no filter is set, so every print row is paged. When a Periodo
                // is given, both bounds are inclusive.
                if (param.Periodo != null)
                {
                    filtro.Filter = r => r.INSERIDOEM >= param.Periodo.Inicio && r.INSERIDOEM <= param.Periodo.Termino;
                }
                // Any value other than Descending keeps the ascending order set above.
                if (param.OrderCodigo == SortDirections.Descending)
                {
                    filtro.Order = r => r.OrderByDescending(o => o.CODIGO);
                }

                var lista = Options.Unit.PedidoImpressao.Select(filtro).Select(r => r.Map()).ToList();
                return await Task.FromResult(new ListResponse<ImpressaoPedidoModel>(lista));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToListResponse<ImpressaoPedidoModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ImpressaoPedidoModel>(ex);
            }
        }

        /// <summary>
        /// Cancels the open rows (Cadastrado or Autorizado) of origin Automatica for one order and
        /// type, and writes obs into OBSERVACAO. Rows of other origins or types are left untouched.
        /// </summary>
        private void CancelarAutomaticoInternal(int codPedido, TiposImpressao tipo, string obs)
        {
            short[] situacoes = new[] { (short)SituacoesImpressao.Cadastrado, (short)SituacoesImpressao.Autorizado };

            var filtro = new EFSelectParam<PEDIDOIMPRESSAO>
            {
                Filter = r =>
               r.CODIGOPEDIDO == codPedido &&
               r.CODIGOORIGEMIMPRESSAO == (short)OrigensImpressao.Automatica &&
               r.CODIGOTIPOIMPRESSAO == (short)tipo &&
               situacoes.Contains(r.CODIGOSITUACAOIMPRESSAO),
                Order = r => r.OrderBy(s => s.CODIGO)
            };
            // Asks for tracked entities, because the loop below edits the loaded rows and hands
            // them back to Modify.
            filtro.SelectOptions.TrackEntity = true;

            // The rows are loaded into a list before any of them is changed, so the query is not
            // enumerated while being modified.
            var entitys = Options.Unit.PedidoImpressao.Select(filtro).ToList();

            foreach (var entity in entitys)
            {
                entity.CODIGOSITUACAOIMPRESSAO = (short)SituacoesImpressao.Cancelado;
                entity.OBSERVACAO = obs;
                // A failed validation throws, which stops the loop. Rows already passed to Modify
                // are not reverted here.
                entity.GetValidationResponse().ThrowWhenFalse();
                Options.Unit.PedidoImpressao.Modify(entity);
            }
        }

        /// <summary>
        /// Moves every Cadastrado row of the order and type, whatever its origin, to Autorizado.
        /// All those rows get one timestamp and the given sequence, which is null when called from
        /// Autorizar. If no rows match, nothing changes and the callers still report success.
        /// </summary>
        private void AutorizarInternal(int codPedido, TiposImpressao tipo, int? sequencia)
        {
            // Server time is read once, so every row authorized in one call shares the same
            // AUTORIZADOEM. Among those rows, ListarPendentes is then ordered by SEQUENCIA and
            // CODIGO.
            DateTime data = Options.Unit.Db.ObterDataHoraServidor();
            var filtro = new EFSelectParam<PEDIDOIMPRESSAO>
            {
                Filter = r => r.CODIGOPEDIDO == codPedido && r.CODIGOTIPOIMPRESSAO == (short)tipo && r.CODIGOSITUACAOIMPRESSAO == (short)SituacoesImpressao.Cadastrado,
                Order = r => r.OrderBy(s => s.CODIGO)
            };
            filtro.SelectOptions.TrackEntity = true;

            var entitys = Options.Unit.PedidoImpressao.Select(filtro).ToList();

            foreach (var entity in entitys)
            {
                entity.CODIGOSITUACAOIMPRESSAO = (short)SituacoesImpressao.Autorizado;
                entity.AUTORIZADOEM = data;
                entity.SEQUENCIA = sequencia;
                entity.GetValidationResponse().ThrowWhenFalse();
                Options.Unit.PedidoImpressao.Modify(entity);
            }
        }

        public IExecutionResponse Criar(int codPedido, NovaImpressaoParam param)
        {
            try
            {
                // Guard verificação duplicidade
                if (VerificarImpressaoPendenteInternal(codPedido, (short)param.Tipo, (short)param.Origem))
                {
                    // When a duplicate is found, the method returns an ExecutionResponse carrying
                    // the message instead of a SingleResponse<int>, so the caller gets no new
                    // code.
                    var jaExiste = RegistrarImpressaoExistente(codPedido, param.Tipo, param.Origem);
                    return new ExecutionResponse(true, jaExiste);
                }

                DateTime data = Options.Unit.Db.ObterDataHoraServidor();
                var impressao = new PEDIDOIMPRESSAO
                {
                    INSERIDOEM = data,
                    CODIGOPEDIDO = codPedido,
                    CODIGOCONTATOLOGADO = param.CodigoContatoLogado,
                    CODIGOTIPOIMPRESSAO = (short)param.Tipo,
                    CODIGOORIGEMIMPRESSAO = (short)param.Origem,
                    CODIGOSITUACAOIMPRESSAO = (short)param.Situacao,
                };
                // A row created directly as Processado also gets AUTORIZADOEM, so it reads as
                // authorized and processed at the same instant. A Cadastrado row gets neither
                // date.
                if (param.Situacao == SituacoesImpressao.Autorizado || param.Situacao == SituacoesImpressao.Processado)
                {
                    impressao.AUTORIZADOEM = data;
                }
                if (param.Situacao == SituacoesImpressao.Processado)
                {
                    impressao.PROCESSADOEM = data;
                }

                impressao.GetValidationResponse().ThrowWhenFalse();

                // The insert happens before the cancellation below. Because the new row has origin
                // Manual, it never matches the Automatica filter and cannot cancel itself.
                int codigo = Options.Unit.PedidoImpressao.Add(impressao);
                // Cancela impressões anteriores automáticas
                if (param.Origem == OrigensImpressao.Manual)
                {
                    // The date is formatted with DateTime's default ToString, so the text follows
                    // the current culture.
                    var obs = $"Cancelado por impressão manual em {data}";

                    CancelarAutomaticoInternal(codPedido, param.Tipo, obs);
                }

                return new SingleResponse<int>(codigo);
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

        /// <summary>
        /// Creates one automatic row for Cozinha and one for FechamentoConta. Each type is checked
        /// for an open duplicate on its own, so one type can be skipped while the other is added.
        /// When both exist, nothing is inserted and a plain success is still returned.
        /// </summary>
        public IExecutionResponse CriarCombinada(int codPedido, ImpressaoCombinadaParam param)
        {
            try
            {
                DateTime data = Options.Unit.Db.ObterDataHoraServidor();

                TiposImpressao[] tipos = new[] { TiposImpressao.Cozinha, TiposImpressao.FechamentoConta };

                OrigensImpressao origem = OrigensImpressao.Automatica;

                foreach (var tipo in tipos)
                {
                    if (VerificarImpressaoPendenteInternal(codPedido, (short)tipo, (short)origem))
                    {
                        // The duplicate message is only logged. The loop continues with the next
                        // type.
                        RegistrarImpressaoExistente(codPedido, tipo, origem);
                        continue;
                    }
                    var entity = new PEDIDOIMPRESSAO
                    {
                        INSERIDOEM = data,
                        CODIGOPEDIDO = codPedido,
                        CODIGOCONTATOLOGADO = param.CodigoContatoLogado,
                        CODIGOTIPOIMPRESSAO = (short)tipo,
                        CODIGOORIGEMIMPRESSAO = (short)origem,
                    };

                    // Each type takes its situation from its own field of the param, for example
                    // SituacaoCozinha for Cozinha.
                    entity.CODIGOSITUACAOIMPRESSAO = (short)(tipo == TiposImpressao.Cozinha ? param.SituacaoCozinha : param.SituacaoConta);
                    // Unlike Criar, only Autorizado stamps a date here, and PROCESSADOEM is never
                    // set.
                    if (entity.CODIGOSITUACAOIMPRESSAO == (short)SituacoesImpressao.Autorizado)
                    {
                        entity.AUTORIZADOEM = data;
                    }

                    // If validation fails on the second type, the exception leaves the loop after
                    // the first row may already have been added.
                    entity.GetValidationResponse().ThrowWhenFalse();

                    // The generated code is not returned, so callers of CriarCombinada do not
                    // receive the new codes.
                    Options.Unit.PedidoImpressao.Add(entity);
                }

                return new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Authorizes without a sequence, so SEQUENCIA is overwritten with null on every row it
        /// authorizes.
        /// </summary>
        public IExecutionResponse Autorizar(int codPedido, TiposImpressao tipo)
        {
            try
            {
                AutorizarInternal(codPedido, tipo, null);
                return new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Same path as Autorizar, except that the given sequence is stored and becomes the second
        /// sort key in ListarPendentes.
        /// </summary>
        public IExecutionResponse AutorizarSequencia(int codPedido, int sequencia, TiposImpressao tipo)
        {
            try
            {
                AutorizarInternal(codPedido, tipo, sequencia);
                return new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Loads one row by its code, sets its situation and stamps PROCESSADOEM with server time.
        /// The stamp is set whether the target situation is Processado or Cancelado. No check is
        /// made on the row's current situation.
        /// </summary>
        private void MarcarComoInternal(int codImpressao, SituacoesImpressao situacao, string observacao)
        {
            var entity = Options.Unit.PedidoImpressao.Find(codImpressao);

            if (entity == null)
            {
                // A missing code becomes a RuleValidationException built from the
                // PadraoRes.NaoLocalizado format string.
                throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codImpressao));
            }

            entity.CODIGOSITUACAOIMPRESSAO = (short)situacao;
            entity.PROCESSADOEM = Options.Unit.Db.ObterDataHoraServidor();
            // A null or empty observation leaves the stored OBSERVACAO as it was. Otherwise the
            // value is passed through LadoEsquerdo(255) before being stored.
            if (!string.IsNullOrEmpty(observacao))
            {
                entity.OBSERVACAO = observacao.LadoEsquerdo(255);
            }
            entity.GetValidationResponse().ThrowWhenFalse();
            Options.Unit.PedidoImpressao.Modify(entity);
        }

        /// <summary>
        /// Success returns a plain ExecutionResponse, while failures come back as
        /// SingleResponse&lt;int&gt;.
        /// </summary>
        public IExecutionResponse MarcarComoProcessado(int codImpressao)
        {
            try
            {
                MarcarComoInternal(codImpressao, SituacoesImpressao.Processado, null);
                return new ExecutionResponse();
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

        /// <summary>
        /// Cancels one row by its code, whatever its origin. It shares MarcarComoInternal with
        /// MarcarComoProcessado, so the cancelled row also gets PROCESSADOEM.
        /// </summary>
        public IExecutionResponse MarcarComoCancelado(int codImpressao, string observacao)
        {
            try
            {
                MarcarComoInternal(codImpressao, SituacoesImpressao.Cancelado, observacao);
                return new ExecutionResponse();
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
