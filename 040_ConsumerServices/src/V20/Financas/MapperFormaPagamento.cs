/*
 * Maps payment-method entities to DTOs field by field, turning the integer Sim/Não columns into
 * booleans, and copies DTO properties back onto an existing entity.
 */
using Consumer.ServiceAbstractions.Services.Financas.FormaPagamentoModels;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Financas
{
    public static class MapperFormaPagamento
    {
        public static FormaPagamentoDto Map(this FORMASPAGAMENTO source)
        {
            var dest = new FormaPagamentoDto()
            {
                Codigo = source.CODIGO,
                Descricao = source.DESCRICAO,
                Ativo = (source.ATIVO == (int)SimNao.Sim),
                CodigoFiscal = source.CODIGOFISCAL,
                Online = (source.ONLINE == (int)SimNao.Sim),
                Sistema = null,
                CodigoCredenciadoraCartao = source.CODIGOCREDENCIADORACARTAO
            };

            // SISTEMA is nullable, so a null column leaves Sistema null in the DTO instead of
            // false, keeping "not set" apart from Não.
            if (source.SISTEMA.HasValue)
                dest.Sistema = (source.SISTEMA.Value == (int)SimNao.Sim);

            return dest;
        }

        public static void Map(this FormaPagamentoDto source, FORMASPAGAMENTO dest)
        {
            source.CopyPropertiesTo(dest);
        }

    }
}
