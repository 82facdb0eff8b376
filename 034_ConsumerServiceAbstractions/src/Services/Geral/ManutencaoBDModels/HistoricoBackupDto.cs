/*
 * Stored backup history entry with its file and folder, database and system versions as Version
 * objects, a status text and an optional note.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Geral.ManutencaoBDModels;

public class HistoricoBackupDto
{
    public int Codigo { get; set; }

    public DateTime DataHora { get; set; }

    public string Arquivo { get; set; }

    public string Pasta { get; set; }

    public Version VersaoBanco { get; set; }

    public Version VersaoSistema { get; set; }

    public string Status { get; set; }

    public string? Observacao { get; set; }
}
