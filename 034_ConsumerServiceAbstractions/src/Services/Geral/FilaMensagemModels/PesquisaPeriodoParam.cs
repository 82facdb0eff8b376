/*
 * Search request that holds several message filters, starting with an empty list.
 */
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

public class PesquisaPeriodoParam
{
    public List<FiltroTipoMensagem> Filtros { get; set; } = new();
}
