/*
 * Maps CRMSEGMENTOCONFIG, a segment rule made of a parameter, an operator and a value, to a model
 * or a DTO and back. The model keeps OPERADOR as the stored text. The DTO turns it into a
 * FilterOperators value, and the reverse copy stores that enum's name.
 */
using Consumer.Abstractions.Data.Filters;
using Consumer.ServiceAbstractions.Services.Crm.Segmentos;
using CALVONO.Consumer.Data.Entities;
using System;

namespace Consumer.Services.V20.Crm.Mappers
{
    public static class MapperSegmentoConfig
    {
        public static SegmentoConfigModel Map(this CRMSEGMENTOCONFIG source)
        {
            return new SegmentoConfigModel()
            {
                Codigo = source.CODIGO,
                Parametro = source.PARAMETRO,
                Operador = source.OPERADOR,
                Valor = source.VALOR
            };
        }

        public static SegmentoConfigDto MapDto(this CRMSEGMENTOCONFIG source)
        {
            var result = new SegmentoConfigDto
            {
                Codigo = source.CODIGO,
                CodigoSegmento = source.CODIGOCRMSEGMENTO,
                Parametro = source.PARAMETRO,
                Valor = source.VALOR
            };

            // Parsing ignores case. Text that names no FilterOperators member leaves Operador at
            // its default, and saving that DTO then writes the default's name instead of the
            // original text.
            if (Enum.TryParse(source.OPERADOR, true, out FilterOperators operador))
            {
                result.Operador = operador;
            }

            return result;
        }

        public static void Map(this SegmentoConfigDto source, CRMSEGMENTOCONFIG dest)
        {
            dest.CODIGO = source.Codigo;
            dest.CODIGOCRMSEGMENTO = source.CodigoSegmento;
            dest.PARAMETRO = source.Parametro;
            dest.OPERADOR = source.Operador.ToString();
            dest.VALOR = source.Valor;
        }
    }
}
