/*
 * Holds a unit's code, sigla and description; the code is a short, not an int.
 */
namespace Consumer.ServiceAbstractions.Services.Produtos.UnidadeComercializacao
{
    public class UnidadeComercializacaoDto
    {
        public short Codigo { get; set; }
        public string Sigla { get; set; }
        public string Descricao { get; set; }
    }
}
