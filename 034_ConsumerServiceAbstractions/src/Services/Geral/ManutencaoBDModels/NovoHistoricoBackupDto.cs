/*
 * Input for recording a backup history entry; it holds the same data as the stored entry except
 * the code, and its text fields are nullable.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Geral.ManutencaoBDModels;

public class NovoHistoricoBackupDto
{
    public DateTime DataHora { get; set; }

    public string? Arquivo { get; set; }

    public string? Pasta { get; set; }

    public Version VersaoBanco { get; set; }

    public Version VersaoSistema { get; set; }

    public string? Status { get; set; }

    public string? Observacao { get; set; }
}
