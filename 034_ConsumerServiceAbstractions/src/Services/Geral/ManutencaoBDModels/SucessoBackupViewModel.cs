/*
 * Backup outcome for display: an error flag, a message list that starts empty, and a
 * days-without-run flag.
 */
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Geral.ManutencaoBDModels;

public class SucessoBackupViewModel
{
    public bool ErroExecucao { get; set; }

    public List<string> Mensagens { get; set; } = new();

    public bool DiasSemExecucao { get; set; }
}
