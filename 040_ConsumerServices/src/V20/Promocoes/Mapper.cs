using CALVONO.Consumer.Data.Entities;
using Consumer.ServiceAbstractions.Services.Promocoes.PromocaoModels;
using CALVONO.Common.Extensions;

namespace Consumer.Services.V20.Promocoes
{
    /// <summary>
    /// Contém métodos para transformar entidades em modelos.
    /// </summary>
    public static class Mapper
    {
        /// <summary>
        /// Converte para um modelo.
        /// </summary>
        public static PromocaoAtiva Map(this PROMOCAO source)
        {
            // Only code and name are copied; the other mapping builds on this one, so fields added
            // here also appear in detail-based results.
            return new PromocaoAtiva
            {
                Codigo = source.CODIGO,
                Nome = source.NOME,
            };
        }

        /// <summary>
        /// Converte para um modelo.
        /// </summary>
        public static PromocaoAtiva Map(this PROMOCAOPRODUTODETALHE source)
        {
            // Starts from the parent promotion's mapping and adds only the detail fields, so the
            // PROMOCAO navigation must be loaded.
            var result = source.PROMOCAO.Map();

            // TIPO holds the enum's description text, not its name or number, so it is matched
            // through FromDescription.
            result.TipoPromo = source.TIPO.FromDescription<TiposPromocao>();
            result.ValorQtdPromocional = source.VALORQTDPROMOCIONAL;

            return result;
        }
    }
}
