/*
 * Reads kitchen printer settings from the database and works out which printer the delivery
 * receipt goes to. ListarCozinhaInfoInternal turns every row of the kitchen query into a
 * CozinhaInfo, and both public methods build on that list. RetornarImpressoraDelivery reads the
 * configured kitchen code and finds the matching kitchen in the list. When that kitchen's printer
 * equals the MesmaCaixa constant, it asks the configuration service for the machine's local
 * printer instead. Both public methods catch failures and return them as response objects instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Consumer.Utils.Extensions.Responses;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Geral.CozinhaModels;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using CALVONO.Common;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Geral
{
    public class ImpressaoService : ServiceUnit, IImpressaoService
    {
        /// <summary>
        /// Time of the last "printer not configured" alert from this instance. It is null until the
        /// first alert, and VerificarLogSemConfiguracao reads it to space alerts apart.
        /// </summary>
        private DateTime? ultimolognaoconfigurado;
        #region ListarComImpressao
        /// <summary>
        /// Maps each row to a CozinhaInfo and returns an empty list for an empty table. Y/N-style
        /// columns become booleans by comparing them with OpcoesSN.Sim, so any other value,
        /// including an empty one, gives false.
        /// </summary>
        private List<CozinhaInfo> ListarCozinhaInfoInternal()
        {
            DataTable dtb = new CALVONO.Consumer.Data.DbClient.clsCozinhas(Options.CmdUnit.ConnectionString).ListarTodosComImpressao();
            List<CozinhaInfo> lista = new List<CozinhaInfo> { };
            CozinhaInfo item = null;
            foreach (DataRow item_loopVariable in dtb.Rows)
            {
                item = new CozinhaInfo { };
                item.Codigo = CALVONO.Common.Helper.ToInt32(item_loopVariable["Codigo"]);
                item.Descricao = item_loopVariable["Descricao"].ToString();
                item.Impressora = item_loopVariable["IMPRESSORA"].ToString();
                item.Porta = CALVONO.Common.Helper.ToInt32(item_loopVariable["PORTA"]);
                item.IP = item_loopVariable["IP"].ToString();
                item.ColunasImpressao = CALVONO.Common.Helper.ToInt32(item_loopVariable["COLUNASIMPRESSAO"]);
                item.TamanhoFonte = item_loopVariable["TAMANHOFONTE"].ToString();
                item.FecharAoImprimir = item_loopVariable["FECHARAOIMPRIMIR"].ToString() == Consumer.CommonObjects.OpcoesSN.Sim;
                item.AutoImprimirCozinha = item_loopVariable["AUTOIMPRIMIRCOZINHA"].ToString() == Consumer.CommonObjects.OpcoesSN.Sim;
                item.QuebraLinhaFinal = item_loopVariable["QUEBRALINHAFINAL"].ToString() == Consumer.CommonObjects.OpcoesSN.Sim;
                item.Fonte = item_loopVariable["FONTE"].ToString();
                item.SomenteTexto = item_loopVariable["SOMENTETEXTO"].ToString() == Consumer.CommonObjects.OpcoesSN.Sim;
                lista.Add(item);
            }

            return lista;

        }

        /// <summary>
        /// A ResponseException keeps its own response, converted to list form. Any other exception
        /// is logged and becomes an error response built from the exception.
        /// </summary>
        public ListResponse<CozinhaInfo> ListarComImpressao()
        {
            try
            {
                return new ListResponse<CozinhaInfo>(ListarCozinhaInfoInternal());
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToListResponse<CozinhaInfo>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<CozinhaInfo>(ex);
            }
        }
        #endregion

        #region RetornarImpressoraDelivery
        /// <summary>
        /// Returns true when no alert has been logged yet or when at least 7 minutes have passed
        /// since the last one. For example, an alert at 10:00 blocks further alerts until 10:07. It
        /// only reads the timestamp; the caller sets it after logging.
        /// </summary>
        private Boolean VerificarLogSemConfiguracao()
        {
            Boolean grava = false;

            if (ultimolognaoconfigurado != null)
            {
                if (((TimeSpan)(DateTime.Now - ultimolognaoconfigurado)).TotalMinutes >= 7)
                {
                    grava = true;
                }
            }
            else
            {
                grava = true;
            }

            return grava;
        }

        /// <summary>
        /// Gives a null printer when the configured kitchen code matches no kitchen. A missing
        /// parameter does not throw: the early return builds its response from true and the alert
        /// text.
        /// </summary>
        public SingleResponse<String> RetornarImpressoraDelivery(String maquinaID)
        {

            Int32 CodigoCozinhaCupomDelivery = 0;

            try
            {

                var srvTempConfig = SrvFactory.CriarConfiguracaoService();
                var respCodCoz = srvTempConfig.Selecionar<String>(ParametrosEnum.ImpressoraCupomDelivery);
                respCodCoz.ThrowWhenFalse();

                if (String.IsNullOrEmpty(respCodCoz.Model))
                {
                    // Logs only when the throttle allows, then stamps the time so repeated calls
                    // within 7 minutes stay silent.
                    if (VerificarLogSemConfiguracao()) { Logger?.WriteAlert("Impressora não configurada"); ultimolognaoconfigurado = DateTime.Now; }
                    return new SingleResponse<String>(true, "Impressora não configurada");
                }

                // The parameter comes back as text, so it is converted to a kitchen code before
                // matching. The whole kitchen list is reloaded on every call.
                CodigoCozinhaCupomDelivery = CALVONO.Common.Helper.ToInt32(respCodCoz.Model);
                var cozinha = ListarCozinhaInfoInternal().Where(r => r.Codigo == CodigoCozinhaCupomDelivery).FirstOrDefault();
                String Impressora = null;

                if (cozinha != null)
                {
                    Impressora = cozinha.Impressora;
                    // The stored name is lowercased before the comparison. On a match, the printer
                    // comes from the local print configuration for maquinaID, and a failed lookup
                    // there throws into the catch below.
                    if (Impressora.ToLower() == ConstantesImpressao.MesmaCaixa)
                    {
                        var respImpress = srvTempConfig.RetornarConfigImpressaoLocal(maquinaID);
                        respImpress.ThrowWhenFalse();
                        Impressora = respImpress.Model.Impressora;
                    }
                }

                return new SingleResponse<String>(Impressora);

            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<String>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<String>(ex);
            }
        }
        #endregion

    }
}
