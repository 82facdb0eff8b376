/*
 * Keeps one delivery-app configuration row per machine id, and reads or flips that row's ONLINE
 * and INICIARONLINE flags through the unit's AppDeliveryConfig repository. The toggle methods
 * first call AddOrUpdate so a row exists, then re-read it with Selecionar and set the flag, so an
 * unknown machine gets a new row stamped with DATAINSERT. Turning INICIARONLINE on for one machine
 * clears it on the other machines, and DesativarOutrasMaquinas does the same for ONLINE. Only
 * DesativarMonitor catches exceptions, logging them and returning them inside an
 * ExecutionResponse.
 */
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Configuracoes
{
    public class ConfigIntegracaoDeliveryacaoService : ServiceUnit, IConfigIntegracaoDeliveryacaoService
    {
        /// <summary>
        /// Inserts a bare row with only MAQUINAID and DATAINSERT set when the id is unknown,
        /// otherwise stamps DATAUPDATE on the existing row; the flags are left for the caller to
        /// set.
        /// </summary>
        private void AddOrUpdate(string maquinaId)
        {
            var existente = Options.Unit.AppDeliveryConfig.Selecionar(maquinaId);
            if (existente == null)
            {
                var config = new CALVONO.Consumer.Data.Entities.APPDELIVERYCONFIG
                {
                    MAQUINAID = maquinaId,
                    DATAINSERT = System.DateTime.Now
                };
                Options.Unit.AppDeliveryConfig.Add(config);
            }
            else
            {
                existente.DATAUPDATE = System.DateTime.Now;
                Options.Unit.AppDeliveryConfig.Modify(existente);
            }
        }

        public bool IsOnline(string maquinaId)
        {
            var config = Options.Unit.AppDeliveryConfig.Selecionar(maquinaId);
            // A machine without a row counts as not online, and IsIniciarOnline below follows the
            // same rule.
            return config?.ONLINE ?? false;
        }
        public bool IsIniciarOnline(string maquinaId)
        {
            var config = Options.Unit.AppDeliveryConfig.Selecionar(maquinaId);
            return config?.INICIARONLINE ?? false;
        }

        public void ToggleOnline(string maquinaId, bool online)
        {
            AddOrUpdate(maquinaId);
            // Re-reads after AddOrUpdate so one path sets the flag whether the row was just added
            // or already existed; an existing row is therefore modified twice, once for DATAUPDATE
            // and once for ONLINE.
            var existente = Options.Unit.AppDeliveryConfig.Selecionar(maquinaId);
            if (existente != null)
            {
                existente.ONLINE = online;
                Options.Unit.AppDeliveryConfig.Modify(existente);
            }
        }

        public void ToggleIniciarOnline(string maquinaId, bool iniciar)
        {
            AddOrUpdate(maquinaId);
            var existente = Options.Unit.AppDeliveryConfig.Selecionar(maquinaId);
            if (existente != null)
            {
                // Only turning the flag on touches the other machines; turning it off affects this
                // machine alone, which can leave no machine marked to start online.
                if (iniciar)
                {
                    //desativar as outras
                    var outrasMaquinas = Options.Unit.AppDeliveryConfig.SelecionarOutrasMaquinas(maquinaId);
                    foreach (var outraMaquina in outrasMaquinas)
                    {
                        outraMaquina.INICIARONLINE = false;
                        Options.Unit.AppDeliveryConfig.Modify(outraMaquina);
                    }
                }
                existente.INICIARONLINE = iniciar;
                Options.Unit.AppDeliveryConfig.Modify(existente);
            }
        }

        public void DesativarOutrasMaquinas(string maquinaId)
        {
            var outrasMaquinas = Options.Unit.AppDeliveryConfig.SelecionarOutrasMaquinasOnline(maquinaId);
            foreach (var outraMaquina in outrasMaquinas)
            {
                outraMaquina.ONLINE = false;
                Options.Unit.AppDeliveryConfig.Modify(outraMaquina);
            }
        }

        /// <summary>
        /// Unlike the toggles, this does not create a row: an unknown machine id changes nothing
        /// and still returns a success response.
        /// </summary>
        public CommonObjects.Responses.IExecutionResponse DesativarMonitor(string maquinaId, bool resetarIniciarOnline)
        {
            try
            {
                var existente = Options.Unit.AppDeliveryConfig.Selecionar(maquinaId);
                if (existente != null)
                {
                    if (resetarIniciarOnline)
                    {
                        existente.INICIARONLINE = false;
                    }
                    existente.ONLINE = false;
                    Options.Unit.AppDeliveryConfig.Modify(existente);
                }
                return new CommonObjects.Responses.ExecutionResponse();
            }
            catch (System.Exception ex)
            {
                Logger?.WriteException(ex);
                return new CommonObjects.Responses.ExecutionResponse(ex);
            }
        }


        public bool ExistemOutrasMaquinasOnline(string maquinaId)
        {
            return Options.Unit.AppDeliveryConfig.VerificarOutrasMaquinasOnline(maquinaId);
        }
    }
}
