/*
 * Reads, saves, inserts, updates and searches payment request rows through the
 * Options.Unit.SolicitacaoPagamento repository, and two smaller services build code/name selection
 * lists for POS units and card operators. Each public method wraps repository access in try/catch
 * and returns SingleResponse or ListResponse objects, so most failures reach callers as response
 * state rather than exceptions. Inserir uses the payment-id lookup first, so repeating a call with
 * the same IdPagamento returns the existing row's code instead of adding a second row. Salvar and
 * Inserir both create rows, but Salvar maps through Mapper and validates while Inserir copies
 * fields by hand with ConverterDto.
 */
using Consumer.Abstractions.Data.V2;
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.Financas.SolicitacaoPagamentoModels;
using Consumer.Services.Pagamento;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using static Consumer.Utils.Extensions.Responses.ExecutionResponseExtensions;

namespace Consumer.Services.V20.Financas
{
    #region SolicitacaoPagamento

    /// <summary>
    /// SolicitacaoPagamentoService
    /// Implementacao dos membros de ISolicitacaoPagamentoService
    /// </summary>
    public class SolicitacaoPagamentoService : ServiceUnit, ISolicitacaoPagamentoService
    {
        /// <summary>
        ///    Inicializar
        /// </summary>
        public override void Inicializar()
        {
            // Adds nothing to the base setup; any initialization added here should keep this base
            // call.
            base.Inicializar();
        }

        /// <summary>
        /// SelecionarValidacaoInternal, Rotina auxiliar
        /// </summary>
        /// <param name="codSolic"></param>
        /// <returns></returns>
        SOLICITACAOPAGAMENTO SelecionarValidacaoInternal(int codSolic)
        {
            // Looks up by key with the default Find overload and throws RuleValidationException
            // when nothing is found, so the calling method's catch blocks turn a missing row into
            // a failed response; Salvar uses it to load an existing row before mapping.
            SOLICITACAOPAGAMENTO result;

            result = Options.Unit.SolicitacaoPagamento.Find(codSolic);
            if (result == null)
                throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codSolic));

            return result;
        }

        /// <summary>
        /// Selecionar
        /// </summary>
        /// <param name="codSolic"></param>
        /// <returns></returns>
        public SingleResponse<SolicitacaoPagamentoDto> Selecionar(int codSolic)
        {
            try
            {
                // Selecionar passes its own select options to Find, unlike the other lookups in
                // this class, which use the default overload or FindFirst.
                EFSelectOptions<SOLICITACAOPAGAMENTO> selectOp = new EFSelectOptions<SOLICITACAOPAGAMENTO>(false);
                SOLICITACAOPAGAMENTO selRow = Options.Unit.SolicitacaoPagamento.Find(codSolic, selectOp);
                if (selRow == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codSolic));

                return new SingleResponse<SolicitacaoPagamentoDto>(Mapper.Map(selRow));
            }
            catch (ResponseException ex)
            {
                // A ResponseException already carries a Response, which is logged and re-typed to
                // the DTO response; any other exception is logged and wrapped whole below.
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<SolicitacaoPagamentoDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<SolicitacaoPagamentoDto>(ex);
            }
        }

        /// <summary>
        /// Novo
        /// </summary>
        /// <returns></returns>
        public SingleResponse<SolicitacaoPagamentoDto> Novo()
        {
            return new SingleResponse<SolicitacaoPagamentoDto>(new SolicitacaoPagamentoDto());
        }

        /// <summary>
        /// Salvar
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public SingleResponse<SolicitacaoPagamentoDto> Salvar(SolicitacaoPagamentoDto dto)
        {
            // Validates the DTO, loads the existing row or creates a new one, maps the DTO onto
            // it, validates the entity, adds or modifies it, then rereads the stored row to build
            // the reply.
            int codigoAfetado = 0;
            SOLICITACAOPAGAMENTO selRow = null;

            try
            {
                dto.GetValidationResponse().ThrowWhenFalse();
                // Codigo 0 means a new request; any other value must match an existing row or
                // SelecionarValidacaoInternal throws before anything is written.
                if (dto.Codigo != 0)
                    selRow = SelecionarValidacaoInternal(dto.Codigo);
                else
                    selRow = new SOLICITACAOPAGAMENTO();

                // Copies onto the tracked or new entity, so the CODIGO test below sees the entity
                // as it is after mapping.
                Mapper.Map(dto, selRow);

                selRow.GetValidationResponse().ThrowWhenFalse();

                // Add returns the key of the new row; for example a new DTO with Codigo 0 that Add
                // stores as 57 is then reread with Find(57).
                if (selRow.CODIGO == 0)
                    codigoAfetado = Options.Unit.SolicitacaoPagamento.Add(selRow);
                else
                {
                    codigoAfetado = selRow.CODIGO;
                    Options.Unit.SolicitacaoPagamento.Modify(selRow);
                }

                // Rereads after writing so the reply is built from the stored row rather than from
                // the input DTO.
                selRow = Options.Unit.SolicitacaoPagamento.Find(codigoAfetado);
                if (selRow == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codigoAfetado));

                return new SingleResponse<SolicitacaoPagamentoDto>(Mapper.Map(selRow));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToSingleResponse<SolicitacaoPagamentoDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<SolicitacaoPagamentoDto>(ex);
            }
        }

        //InternalFind
        private SingleResponse<SOLICITACAOPAGAMENTO> InternalFind(int codigo)
        {
            // Never throws: a missing row and any repository error both become Success false with
            // PadraoRes.ErroAoSelecionar followed by the exception message.
            SingleResponse<SOLICITACAOPAGAMENTO> result = null;
            try
            {
                SOLICITACAOPAGAMENTO selRow = Options.Unit.SolicitacaoPagamento.Find(codigo);

                if (selRow == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codigo));

                result = new SingleResponse<SOLICITACAOPAGAMENTO>(selRow);
            }
            catch (Exception ex)
            {
                result = new SingleResponse<SOLICITACAOPAGAMENTO>(false, PadraoRes.ErroAoSelecionar + Environment.NewLine + ex.Message);
            }

            return result;
        }


        //InternalFind
        private SingleResponse<SOLICITACAOPAGAMENTO> InternalFind(string idPagto)
        {
            SingleResponse<SOLICITACAOPAGAMENTO> result = null;
            try
            {
                // Matches on IDPAGAMENTO; FindFirst receives no ordering here, so if several rows
                // share a payment id the code does not choose which one comes back.
                EFFilterParam<SOLICITACAOPAGAMENTO> selectParam = new EFFilterParam<SOLICITACAOPAGAMENTO>()
                {
                    Filter = r => r.IDPAGAMENTO == idPagto
                };

                SOLICITACAOPAGAMENTO selRow = Options.Unit.SolicitacaoPagamento.FindFirst(selectParam);

                if (selRow == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, idPagto));

                result = new SingleResponse<SOLICITACAOPAGAMENTO>(selRow);
            }
            catch (Exception ex)
            {
                result = new SingleResponse<SOLICITACAOPAGAMENTO>(false, PadraoRes.ErroAoSelecionar + Environment.NewLine + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Returns the code of an existing row with the same IdPagamento instead of adding one;
        /// because InternalFind reports both "not found" and lookup errors as Success false, either
        /// case leads to an insert.
        /// </summary>
        public SingleResponse<int> Inserir(SolicitacaoPagamentoDto solic)
        {
            SingleResponse<int> response;
            try
            {
                var responseBusca = InternalFind(solic.IdPagamento);
                int codigo;
                if(responseBusca.Success && responseBusca.Model != null)
                {
                    codigo = responseBusca.Model.CODIGO;
                }
                else
                {
                    // ConverterDto leaves CODIGO unset, so Add stores a new row and its returned
                    // key becomes the response model.
                    var data = ConverterDto(solic);
                    codigo = Options.Unit.SolicitacaoPagamento.Add(data);
                }

                response = new SingleResponse<int>(codigo);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<int>(ex, "Erro ao criar solicitação de pagamento.");
            }
            return response;
        }

        /// <summary>
        /// Only SITUACAO is copied from the DTO; every other field of the stored row keeps its
        /// value. A failed lookup returns a failure message without logging.
        /// </summary>
        public SingleResponse<int> Atualizar(SolicitacaoPagamentoDto solic)
        {
            SingleResponse<int> response;
            try
            {
                var responseBusca = InternalFind(solic.Codigo);
                if(!responseBusca.Success || responseBusca.Model == null)
                    return response = new SingleResponse<int>(false, "Erro ao buscar a solicitação de pagamento.");

                var tran = responseBusca.Model;
                tran.SITUACAO = solic.Situacao;
                Options.Unit.SolicitacaoPagamento.Modify(tran);

                response = new SingleResponse<int>(tran.CODIGO);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<int>(ex, "Erro ao atualizar a solicitação de pagamento.");
            }
            return response;
        }

        public ListResponse<SolicitacaoPagamentoDto> Pesquisar(string pontoCaptura, Intervalo<DateTime> periodo, string tipoTransacao, string situacao)
        {
            ListResponse<SolicitacaoPagamentoDto> response = null;
            List<SolicitacaoPagamentoDto> tranDtos = null;
            try
            {
                SolicitacaoPagamentoDto tranDto;
                EFSelectParam<SOLICITACAOPAGAMENTO> selectParam = new EFSelectParam<SOLICITACAOPAGAMENTO>
                {
                    Order = r => r.OrderByDescending(s => s.CODIGO),
                };

                // An empty type lists every row whose TIPOTRANSACAO is not empty; any other value,
                // including null, selects the first branch and matches that exact type.
                if(tipoTransacao != "")
                    selectParam.Filter = r => r.TIPOTRANSACAO == tipoTransacao;
                else
                    selectParam.Filter = r => r.TIPOTRANSACAO != "";

                // Both period ends are inclusive; And combines this with the type filter set above
                // instead of replacing it.
                if (periodo != null)
                    selectParam.Filter = selectParam.Filter.And(r => r.DATAHORA >= periodo.Inicio && r.DATAHORA <= periodo.Termino);

                // The situation filter applies only when situacao equals the description of
                // StatusTransacaoPix.Confirmado, and then matches rows whose SITUACAO contains
                // that text; any other situacao value leaves situation unfiltered.
                if (situacao == StatusTransacaoPix.Confirmado.GetDescription())
                    selectParam.Filter = selectParam.Filter.And(r => r.SITUACAO.Contains(situacao));
                
                // Rows come back ordered by CODIGO descending, highest codes first.
                var selRows = Options.Unit.SolicitacaoPagamento.Select(selectParam);

                tranDtos = new List<SolicitacaoPagamentoDto>();
                foreach (var selRow in selRows)
                {
                    tranDto = Converter(selRow);
                    tranDtos.Add(tranDto);
                }

                response = new ListResponse<SolicitacaoPagamentoDto>(tranDtos);
            }
            catch (Exception ex)
            {
                // Any failure, including one during conversion, yields an error response with this
                // fixed message and no partial list.
                response = new ListResponse<SolicitacaoPagamentoDto>(ex, "Ocorreu um erro ao listar as transações Pix.");
            }

            return response;
        }

        /// <summary>
        /// Null order, payment form and card operator codes become 0; the operator code is cast to
        /// short, so values outside the short range do not keep their value.
        /// </summary>
        private SolicitacaoPagamentoDto Converter(SOLICITACAOPAGAMENTO tran)
        {
            return new SolicitacaoPagamentoDto()
            {
                Codigo = tran.CODIGO,
                DataHora = tran.DATAHORA,
                CodPedido = tran.CODPEDIDO ?? 0,
                CodigoFormaPagamento = tran.CODIGOFORMAPAGAMENTO ?? 0,
                CodigoOperadoraCartao = (short)(tran.CODIGOOPERADORACARTAO ?? 0),
                IdPagamento = tran.IDPAGAMENTO,
                IdReferencia = tran.IDREFERENCIA,
                IdTransacao = tran.IDTRANSACAO,
                QrTransacao = tran.QRTRANSACAO,
                TipoTransacao = tran.TIPOTRANSACAO,
                Provedor = tran.PROVEDOR,
                Situacao = tran.SITUACAO,
                Valor = tran.VALOR,
                IdEndToEnd = tran.IDENDTOEND
            };
        }

        /// <summary>
        /// Builds a new entity without CODIGO, so it stays at the default value of its type;
        /// Inserir relies on this to add a fresh row.
        /// </summary>
        private SOLICITACAOPAGAMENTO ConverterDto(SolicitacaoPagamentoDto tran)
        {
            return new SOLICITACAOPAGAMENTO()
            {
                DATAHORA = tran.DataHora,
                CODPEDIDO = tran.CodPedido,
                CODIGOFORMAPAGAMENTO = tran.CodigoFormaPagamento,
                CODIGOOPERADORACARTAO = tran.CodigoOperadoraCartao,
                VALOR = tran.Valor,
                IDPAGAMENTO = tran.IdPagamento,
                IDREFERENCIA = tran.IdReferencia,
                IDTRANSACAO = tran.IdTransacao,
                QRTRANSACAO = tran.QrTransacao,
                TIPOTRANSACAO = tran.TipoTransacao,
                PROVEDOR = tran.Provedor,
                SITUACAO = tran.Situacao,
                IDENDTOEND = tran.IdEndToEnd
            };
        }
    }
    #endregion

    /// <summary>
    /// PosService
    /// Implementacao dos membros de IPosService
    /// </summary>
    public class PosService : ServiceUnit, IPosService
    {
        /// <summary>
        /// ListarSelecao
        /// </summary>
        /// <returns></returns>
        public ListResponse<KeyValuePair<int, string>> ListarSelecao()
        {
            // Builds code/name pairs from the POS rows returned by ListarVinculados, kept in the
            // order the repository returns them; failures are logged and returned as an error list
            // response.
            ListResponse<KeyValuePair<int, string>> result;

            try
            {
                var selRows = Options.Unit.Pos.ListarVinculados();

                List<KeyValuePair<int, string>> kvpList = new List<KeyValuePair<int, string>>();

                foreach (var selRow in selRows)
                {
                    kvpList.Add(new KeyValuePair<int, string>(selRow.CODIGO, selRow.NOME));
                }

                result = new ListResponse<KeyValuePair<int, string>>(kvpList);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                result = new ListResponse<KeyValuePair<int, string>>(ex);
            }

            return result;
        }
    }

    /// <summary>
    /// OperadoraCartaoService
    /// Implementacao dos membros de IOperadoraCartaoService
    /// </summary>
    public class OperadoraCartaoService : ServiceUnit, IOperadoraCartaoService
    {
        /// <summary>
        /// ListarSelecao
        /// </summary>
        /// <param name="codFormaPagto"></param>
        /// <returns></returns>
        public ListResponse<KeyValuePair<int, string>> ListarSelecao(int codFormaPagto)
        {
            ListResponse<KeyValuePair<int, string>> result;

            try
            {
                // Takes the active payment terms for the given payment form, projects each to its
                // card operator and sorts by operator name; no Distinct is applied, so an operator
                // linked to several terms appears once per term.
                var opCartaoRows = Options.Unit.FormaPagamentoPrazo.ListarAtivasPorForma(codFormaPagto)
                    .Select(r=>r.OPERADORACARTAO)
                    .OrderBy(r=>r.NOME).ToList();

                List<KeyValuePair<int, string>> kvpList = new List<KeyValuePair<int, string>>();

                foreach (var opCartaoRow in opCartaoRows)
                {
                    // CODIGO is cast to int to fit the key type of the selection pair.
                    var codigo = (int)opCartaoRow.CODIGO;
                    kvpList.Add(new KeyValuePair<int, string>(codigo, opCartaoRow.NOME));
                }

                result = new ListResponse<KeyValuePair<int, string>>(kvpList);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                result = new ListResponse<KeyValuePair<int, string>>(ex);
            }

            return result;
        }
    }
}
