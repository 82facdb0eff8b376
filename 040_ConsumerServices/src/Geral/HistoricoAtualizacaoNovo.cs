/*
 * Holds a resource name and a file name as a plain data pair.
 */
namespace Consumer.Services.Geral
{
    public class HistoricoAtualizacaoNovo
    {
        public string NomeRecurso { get; set; }
        public string NomeArquivo { get; set; }
    }
}
