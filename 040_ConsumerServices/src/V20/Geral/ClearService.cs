/*
 * Clears stored data through the command unit, then saves false for the clear-base warning
 * parameter and the product-import setting, returning an ExecutionResponse. Database exceptions
 * are logged and become a generic failure message, while other exceptions are logged and wrapped
 * in the response.
 */
using System;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral;
using System.Data.Common;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using Consumer.Utils.Extensions.Responses;


namespace Consumer.Services.V20.Geral
{
    public class ClearService : ServiceUnit, IClearService
    {
        public IExecutionResponse LimparBase()
        {
            try
            {
                // Clearing runs first, so if it throws, neither setting is changed.
                Options.CmdUnit.ClearCmd.Clear();

                SrvFactory.CriarConfiguracaoService().Salvar(ParametrosEnum.MostrarAvisoLimparBase, false).ThrowWhenFalse();
                SrvFactory.CriarConfigService(null).SalvarImportarProduto(false).ThrowWhenFalse();

                return new ExecutionResponse(true, "Limpeza da base realizada com sucesso.");
            }
            catch (DbException ex)
            {
                // With no logger, the error appears only in the returned response.
                Logger?.WriteException(ex);
                return new ExecutionResponse(false, "Ocorreu um erro ao executar a operação no banco de dados.");
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }
    }
}
