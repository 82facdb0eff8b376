/*
 * Carries one general log entry as returned by LogGeralService.Pesquisar, including the resolved
 * login text.
 */
using System;

namespace Consumer.Services.Geral
{
    public class LogGeralDto
    {
        public DateTime DataHoraOperacao { get; set; }

        public string Origem { get; set; }

        public int? CodigoUsuarioLogin { get; set; }

        public string Descricao { get; set; }

        public string Login { get; set; }
    }
}
