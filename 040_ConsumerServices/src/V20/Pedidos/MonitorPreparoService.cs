/*
 * Marks a kitchen's order items as produced or delivered in one pass, stamping each with the same
 * time and the acting collaborator. LimparPorCozinha reads the visibility window from the monitor
 * configuration and picks the walk for the requested action. It turns any exception into an
 * IExecutionResponse instead of letting it escape. Each walk lists the main items, then their
 * children and grandchildren for the same kitchen, and updates each entity through
 * Options.Unit.PedidoItem, deepest level first. Items below the grandchild level are not visited.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common.Extensions;
using System;

namespace Consumer.Services.V20.Pedidos
{
    public class MonitorPreparoService : ServiceUnit, IMonitorPreparoService
    {
        /// <summary>
        /// These constants are compared to the caller's acao with ordinal ==, so case and accents
        /// must match exactly.
        /// </summary>
        private const string AcaoProducao = "Produção";
        private const string AcaoEntrega = "Entrega";

        #region Fills

        /// <summary>
        /// Loads one item, sets the date and collaborator pair for the action, and passes the
        /// entity to Modify; an acao that matches neither constant changes no field but still calls
        /// Modify.
        /// </summary>
        private void AtualizarInternal(int codigo, string acao, DateTime data, int codColaborador)
        {
            var entidade = Options.Unit.PedidoItem.Find(codigo);

            if (acao == AcaoProducao)
            {
                entidade.DATAHORAPRODUZIDO = data;
                entidade.CODIGOCOLABORADORPRODUZIDO = codColaborador;
            }
            else if (acao == AcaoEntrega)
            {
                entidade.DATAHORAENTREGUE = data;
                entidade.CODIGOCOLABORADORENTREGUE = codColaborador;
            }

            Options.Unit.PedidoItem.Modify(entidade);
        }

        /// <summary>
        /// Example: one main item with two children, one of which has a single grandchild, gives 1
        /// + 2 + 1 = 4 updates, and the method returns 4.
        /// </summary>
        private int ProduzirInternal(int codCozinha, DateTime inicioEm, DateTime data, int codColaborador)
        {
            int total = 0;
            // Differs from EntregarInternal only in the third argument here and in the action
            // written.
            var codigosPrincipal = Options.Unit.PedidoItem.ListarCodigoCozinhaPrincipal(codCozinha, inicioEm, false, false);

            foreach (var codPrincipal in codigosPrincipal)
            {
                var codigosFilho = Options.Unit.PedidoItem.ListarCodigoCozinhaFilhos(codPrincipal, codCozinha);

                foreach (var codFilho in codigosFilho)
                {
                    var codigosNeto = Options.Unit.PedidoItem.ListarCodigoCozinhaFilhos(codFilho, codCozinha);

                    foreach (var codNeto in codigosNeto)
                    {
                        // Grandchildren are updated before their parent, and each parent is
                        // updated after all its children.
                        AtualizarInternal(codNeto, AcaoProducao, data, codColaborador);
                        total++;
                    }

                    AtualizarInternal(codFilho, AcaoProducao, data, codColaborador);
                    total++;
                }

                AtualizarInternal(codPrincipal, AcaoProducao, data, codColaborador);
                total++;
            }

            return total;
        }

        private int EntregarInternal(int codCozinha, DateTime inicioEm, DateTime data, int codColaborador)
        {
            int total = 0;
            var codigosPrincipal = Options.Unit.PedidoItem.ListarCodigoCozinhaPrincipal(codCozinha, inicioEm, true, false);

            foreach (var codPrincipal in codigosPrincipal)
            {
                var codigosFilho = Options.Unit.PedidoItem.ListarCodigoCozinhaFilhos(codPrincipal, codCozinha);

                foreach (var codFilho in codigosFilho)
                {
                    var codigosNeto = Options.Unit.PedidoItem.ListarCodigoCozinhaFilhos(codFilho, codCozinha);

                    foreach (var codNeto in codigosNeto)
                    {
                        AtualizarInternal(codNeto, AcaoEntrega, data, codColaborador);
                        total++;
                    }

                    AtualizarInternal(codFilho, AcaoEntrega, data, codColaborador);
                    total++;
                }

                AtualizarInternal(codPrincipal, AcaoEntrega, data, codColaborador);
                total++;
            }

            return total;
        }

        #endregion Fills

        public IExecutionResponse LimparPorCozinha(int codCozinha, string acao, int codColaborador)
        {
            IExecutionResponse response;

            int total = 0;
            try
            {
                // Every processed item receives the same timestamp, the current time.
                var dataHora = DateTime.Now;
                MonitorPreparoConfig prefixoConfig = ConfiguracaoFlyweight.GetMonitorPreparoConfig(false);
                // With TempoVisibilidade 30 at 10:00, the subtraction gives 04:00 of the previous
                // day before RetornarPrimeiroMinutoDoDia is applied.
                var inicioEm = DateTime.Now.AddHours(-prefixoConfig.TempoVisibilidade).RetornarPrimeiroMinutoDoDia();

                // Any other action leaves total at 0 and still returns a success response.
                if (acao == AcaoProducao)
                {
                    total = this.ProduzirInternal(codCozinha, inicioEm, dataHora, codColaborador);
                }
                else if (acao == AcaoEntrega)
                {
                    total = this.EntregarInternal(codCozinha, inicioEm, dataHora, codColaborador);
                }

                Logger?.WriteInfo($"Itens processados: {total}");

                response = new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ExecutionResponse(ex);
            }

            return response;
        }
    }
}
