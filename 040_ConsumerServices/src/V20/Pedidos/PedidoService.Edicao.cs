/*
 * Creates, saves and soft-deletes orders. `Criar` and `Salvar` both go through `SalvarInternal`,
 * which validates the DTO, maps it onto a loaded or new `PEDIDOS` entity, validates the entity,
 * then adds or modifies it. Table orders are checked for a free table number before saving.
 * Deletion stamps the server time on the order and then writes a log through the log service.
 */
using System;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Geral.LogModels;


namespace Consumer.Services.V20.Pedidos
{
    public partial class PedidoService
    {
        /// <summary>
        /// Returns the order code: for a new order the value from `Add`, otherwise the existing
        /// `CODIGO`.
        /// </summary>
        private int SalvarInternal(PedidoDto dto)
        {
            // The DTO is validated before any database read, so invalid input never loads or
            // touches an entity.
            dto.GetValidationResponse().ThrowWhenFalse();

            PEDIDOS entidade;
            int codigo;

            // A code of 0 means a new order. Any other code must exist, or the selection fails and
            // the error reaches the caller.
            if (dto.Codigo != 0)
                entidade = SelecionarValidacaoInternal(dto.Codigo, true); //ter o reasdonly false é importante pois o mapeamento itera as coleções
            else
                entidade = new PEDIDOS();

            Mapper.Map(dto, entidade);

            // A second validation runs after mapping, because mapping can produce an entity state
            // that the DTO check did not cover.
            entidade.GetValidationResponse().ThrowWhenFalse();

            if (entidade.CODIGO == 0)
                codigo = Options.Unit.Pedido.Add(entidade);
            else
            {
                Options.Unit.Pedido.Modify(entidade);
                codigo = entidade.CODIGO;
            }

            Logger?.WriteInfo($"Pedido: {entidade.CODIGO} - Tag: {entidade.TAG} - Valor Total: {entidade.VALORTOTAL} - Valor Itens: {entidade.VALORTOTALITENS}.");

            return codigo;
        }

        /// <summary>
        /// Builds the DTO, enforces table availability, then saves through `SalvarInternal`. Rule,
        /// response and unexpected errors are each logged differently.
        /// </summary>
        public SingleResponse<int> Criar(NovoPedidoParam param)
        {
            SingleResponse<int> rsp;

            try
            {
                var newDto = CriarPeditoDto(param);

                // Availability is checked only for table orders that have a number. Other order
                // types skip the check.
                if (param.Tipo == PedidosTipo.Mesa)
                {
                    if (param.NumeroMesaComanda != null)
                    {
                        var existeNumeroDisponivel = VerificarNumeroDiponivelInternal(param.NumeroMesaComanda.Value);

                        // Throwing here sends control to the `RuleValidationException` handler,
                        // which logs only the message.
                        if (!existeNumeroDisponivel)
                            throw new RuleValidationException($"Mesa ou comanda #{param.NumeroMesaComanda} indisponível.");
                    }
                }

                rsp = new SingleResponse<int>(SalvarInternal(newDto));
            }
            catch (RuleValidationException ex)
            {
                Logger?.WriteError(ex.Message);
                rsp = new SingleResponse<int>(ex);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                rsp = ex.Response.ToSingleResponse<int>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                rsp = new SingleResponse<int>(ex);
            }

            return rsp;
        }

        /// <summary>
        /// Returns the minimal model built from the parameters without saving it. There is no
        /// try/catch, so any exception reaches the caller.
        /// </summary>
        public SingleResponse<PedidoMobileModel> CriarMobile(NovoPedidoParam param)
        {
            return new SingleResponse<PedidoMobileModel>(CriarPedidoMinimoInternal<PedidoMobileModel>(param));
        }

        public SingleResponse<int> Salvar(PedidoDto dto)
        {
            try
            {
                return new SingleResponse<int>(SalvarInternal(dto));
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
        /// Soft delete: the order keeps its row and is only stamped with the database server's date
        /// and time in `DATADELETE`.
        /// </summary>
        public IExecutionResponse Excluir(int codPedido, ExclusaoPedidoParam param)
        {
            IExecutionResponse rsp;

            try
            {
                var entidade = SelecionarValidacaoInternal(codPedido);
                entidade.DATADELETE = Options.Unit.Db.ObterDataHoraServidor();

                Options.Unit.Pedido.Modify(entidade);

                // The log is written after the deletion mark has been modified. If the log service
                // fails, `ThrowWhenFalse` raises a `ResponseException` and the method reports
                // failure, even though the mark was already sent to `Modify`.
                CriarLogInternal(codPedido, param);

                rsp = new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                rsp = ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                rsp = new ExecutionResponse(ex);
            }

            return rsp;
        }
    }
}
