/*
 * Maps product entities onto view models with the shared MapObject extension, then overrides the
 * fields whose entity names differ or whose values need combining.
 */
using Consumer.ServiceAbstractions.Services.Produtos.CategoriaModels;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Produtos
{
    public static class Mapper
    {
        public static CategoriaViewModel Map(this ETIQUETAS source)
        {
            var dest = source.MapObject<CategoriaViewModel>();
            dest.Nome = source.DESCRICAO;
            
            return dest;
        }

        public static OpcaoEnderecoModel Map(this ENDERECO source)
        {
            var dest = source.MapObject<OpcaoEnderecoModel>();
            // The address number is appended after a comma only when it is non-empty, so "Main St"
            // with number "10" gives "Main St, 10", and with no number gives just "Main St".
            dest.Logradouro = source.LOGRADOURO + (!string.IsNullOrEmpty(source.NUMERO) ? ", " + source.NUMERO : "");
            
            return dest;
        }
    }
}
