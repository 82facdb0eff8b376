/*
 * Converts combo items and their options between entities and DTOs in both directions.
 * Entity-to-DTO maps start from MapObject and derive the deleted flag. DTO-to-entity maps copy a
 * fixed set of fields onto an existing entity.
 */
using CALVONO.Common.Extensions;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Produtos
{
    public static class MapperCombo
    {
        public static ComboItemDto Map(this COMBOITEM source)
        {
            var dest = source.MapObject<ComboItemDto>();

            // An item counts as deleted whenever DATADELETE holds any value.
            dest.Excluido = source.DATADELETE.HasValue;

            return dest;
        }

        /// <summary>
        /// Writes only the GUID, name and required flag onto the given entity; every other entity
        /// field keeps its current value.
        /// </summary>
        public static void Map(this ComboItemDto source, COMBOITEM dest)
        {
            dest.CODIGOGUID = source.CodigoGuid;
            dest.NOME = source.Nome;
            dest.OBRIGATORIO = source.Obrigatorio;
        }

        public static ComboItemOpcaoDto Map(this COMBOITEMOPCAO source)
        {
            var dest = source.MapObject<ComboItemOpcaoDto>();

            dest.Excluido = source.DATADELETE.HasValue;
            // Dereferences the PRODUTODETALHE navigation, so the option entity must arrive with it
            // populated.
            dest.NomeProdutoDetalheExtendido = source.PRODUTODETALHE.NomeExtendido;

            return dest;
        }

        /// <summary>
        /// Copies only the detail code, quantity, combo price and GUID; other fields of the
        /// existing entity are left as they are.
        /// </summary>
        public static void Map(this ComboItemOpcaoDto source, COMBOITEMOPCAO dest)
        {
            dest.CODIGOPRODUTODETALHE = source.CodigoProdutoDetalhe;
            dest.QUANTIDADE = source.Quantidade;
            dest.PRECONOCOMBO = source.PrecoNoCombo;
            dest.CODIGOGUID = source.CodigoGuid;
        }
    }
}
