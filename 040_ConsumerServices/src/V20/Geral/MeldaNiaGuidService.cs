/*
 * Runs thirteen identifier updates through the command layer in a fixed order and writes each
 * returned count to the info log. It then records one general log entry naming the origin and user
 * from the parameter. An exception from any command stops the sequence and skips the general log
 * entry; the exception is logged and returned as the response.
 */
using System;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Geral.MeldaNiaGuideModels;
using Consumer.ServiceAbstractions.Services.Geral.LogGeralModels;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Geral
{
    /// <summary>
    /// Refreshes the identifiers used by the MeldaNia integration across all menu tables, and logs
    /// a count for each table.
    /// </summary>
    public class MeldaNiaGuidService : ServiceUnit, IMeldaNiaGuidService
    {
        /// <summary>
        /// Returns an empty ExecutionResponse on success. The result of the general log service
        /// call is not checked.
        /// </summary>
        public IExecutionResponse AtualizarGuid(AtualizacaoParam param)
        {
            try
            {
                int? qtdUpd;
                // Local helper that logs one line per table, showing a null count as 0, for
                // example "Produtos: 0". When Logger is null nothing is written.
                void _escrever(string message, int? qtdupd) => Logger?.WriteInfo($"{message}: {qtdupd.GetValueOrDefault()}");

                // Each command's count replaces the previous one in qtdUpd, so the variable only
                // ever holds the figure just logged.
                qtdUpd = Options.CmdUnit.MeldaNiaGuidCmd.AtualizarGuidComboItem();
                _escrever("Combo Item", qtdUpd);
                qtdUpd = Options.CmdUnit.MeldaNiaGuidCmd.AtualizarGuidComboItemOpcao();
                _escrever("Combo Item Opcao", qtdUpd);
                qtdUpd = Options.CmdUnit.MeldaNiaGuidCmd.AtualizarGuidEtiquetas();
                _escrever("Etiquetas", qtdUpd);
                qtdUpd = Options.CmdUnit.MeldaNiaGuidCmd.AtualizarGuidProdutos();
                _escrever("Produtos", qtdUpd);
                qtdUpd = Options.CmdUnit.MeldaNiaGuidCmd.AtualizarGuidProdutoDetalhe();
                _escrever("Produto Detalhe", qtdUpd);
                qtdUpd = Options.CmdUnit.MeldaNiaGuidCmd.AtualizarGuidProdutoDetalheComplemento();
                _escrever("Produto Detalhe Complemento", qtdUpd);
                qtdUpd = Options.CmdUnit.MeldaNiaGuidCmd.AtualizarGuidProdutoPersonalizado();
                _escrever("Produto Personalizado", qtdUpd);
                qtdUpd = Options.CmdUnit.MeldaNiaGuidCmd.AtualizarGuidProdutoTamanho();
                _escrever("Produto Tamanho", qtdUpd);
                qtdUpd = Options.CmdUnit.MeldaNiaGuidCmd.AtualizarGuidPromocao();
                _escrever("Promoção", qtdUpd);
                qtdUpd = Options.CmdUnit.MeldaNiaGuidCmd.AtualizarGuidTaxaEntrega();
                _escrever("Taxa Entrega", qtdUpd);
                qtdUpd = Options.CmdUnit.MeldaNiaGuidCmd.AtualizarGuidWizard();
                _escrever("Wizard", qtdUpd);
                qtdUpd = Options.CmdUnit.MeldaNiaGuidCmd.AtualizarGuidWizardOpcoes();
                _escrever("Wizard Opcoes", qtdUpd);
                qtdUpd = Options.CmdUnit.MeldaNiaGuidCmd.AtualizarGuidWizardPerguntas();
                _escrever("Wizard Perguntas", qtdUpd);

                // Origem and CodigoUsuario come straight from param. A null param throws here,
                // after all the updates have already run, and is returned as an error response.
                var paramLog = new NovoLogParam()
                {
                    Origem = $"GUID MeldaNia",
                    Descricao = $"Atualização de GUID's para MeldaNia: {param.Origem}",
                    CodigoUsuario = param.CodigoUsuario
                };
                // The log service is created through SrvFactory at the point of use.
                SrvFactory.CriarLogGeralService().Criar(paramLog);
                return new ExecutionResponse();
            }
            catch (ResponseException excp)
            {
                Logger?.WriteException(excp);
                return excp.Response;
            }
            catch (Exception excp)
            {
                Logger?.WriteException(excp);
                return new ExecutionResponse(excp);
            }
        }
    }
}
