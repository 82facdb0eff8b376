using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Financas.TefAdquirente;

namespace Consumer.ServiceAbstractions.Services.Financas
{
    /// <summary>
    /// Define as funções para manipulação da TEF Adquirente
    /// </summary>
    public interface ITefAdquirenteService
    {
        /// <summary>
        /// Selects by the acquirer's int code.
        /// </summary>
        SingleResponse<TefAdquirenteDto> Selecionar(int codigo);

        /// <summary>
        /// Realiza a pesquisa de todos os registros, o filtro é realizado pela sigla da adquirente
        /// </summary>
        /// <param name="filtroSigla">Valor com o filtro de pesquisa da sigla da adquirente, caso seja vazio retorna todos</param>
        /// <param name="filtroCnpj">Filtro para retorno somente do registro correspondente ao CNPJ, usado para restringir para uma adquirente especifico</param>
        ListResponse<TefAdquirenteItemDto> Pesquisar(string filtroSigla, string filtroCnpj);

        /// <summary>
        /// Returns the saved code, or null when the save fails.
        /// </summary>
        SingleResponse<int?> Salvar(TefAdquirenteDto modelo);

        /// <summary>
        /// Procura pelo dados da adquirente pelo CNPJ ou pela Sigla
        /// </summary>
        /// <param name="cnpj">Documento para pesquisa</param>
        /// <param name="sigla">Sigla para pesquisa</param>
        SingleResponse<TefAdquirenteItemDto> RetornarAdquirentePorCnpjOuSigla(string cnpj, string sigla);
    }
}
