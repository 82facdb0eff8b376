using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Produtos.UnidadeComercializacao;
using System;

namespace Consumer.ServiceAbstractions.Services.Produtos
{
    /// <summary>
    /// unidades de medidas e comercializacoes (ex: cx, un, un especial)
    /// </summary>
    public interface IUnidadeComercializacaoService
    {
        /// <summary>
        /// The key is Int16, and SelecionarSigla looks up by abbreviation instead.
        /// </summary>
        SingleResponse<UnidadeComercializacaoDto> Selecionar(Int16 codigo);
        SingleResponse<UnidadeComercializacaoDto> SelecionarSigla(String sigla);
    }
}
