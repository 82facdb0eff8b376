/*
 * Queries for CRM campaigns: a summary by campaign code, send and order info over an
 * Intervalo<DateTime> period, and conversion rows from a start date. It also lists the campaigns
 * linked to one client.
 */
using System;
using System.Collections.Generic;

using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.ServiceAbstractions.Services.Crm.Campanhas;

using CALVONO.Common;

namespace Consumer.ServiceAbstractions.RepositoriesCmd
{
    public interface ICrmCmdRepository : IRepository
    {
        ResumoCampanha SelecionarResumoCampanha(int codCampanha);

        CrmCmd.InfoCampanhaEnvio SelecionarInfoCampanhaEnvio(Intervalo<DateTime> periodo);

        CrmCmd.InfoCampanhaPedido SelecionarInfoCampanhaPedido(Intervalo<DateTime> periodo);

        IEnumerable<CrmCmd.InfoConversaoData> SelecionarConversaoPeriodo(DateTime inicioEm, byte diasValidade);

        /// <summary>
        /// Returns int-to-string pairs, filtered by an array of short status codes.
        /// </summary>
        IEnumerable<KeyValuePair<int, string>> SelecionarCampanhaCliente(int codCliente, short[] statusCampanha);
    }
}
