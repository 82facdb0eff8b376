/*
 * Maps CRMSEGMENTO to SegmentoModel, SegmentoDto or a code/name pair, and copies a SegmentoDto
 * back. The SISTEMA column holds an OpcoesSN value and is exposed as a bool that is true only for
 * Sim.
 */
using Consumer.ServiceAbstractions.Services.Crm.Segmentos;
using CALVONO.Consumer.Data.Entities;
using System.Collections.Generic;

namespace Consumer.Services.V20.Crm.Mappers
{
    public static class MapperSegmento
    {
        public static SegmentoModel Map(this CRMSEGMENTO source)
        {
            return new SegmentoModel()
            {
                Codigo = source.CODIGO,
                Nome = source.NOME,
                Sistema = source.SISTEMA == Consumer.CommonObjects.OpcoesSN.Sim,
            };
        }

        public static KeyValuePair<short, string> MapKV(this CRMSEGMENTO source)
        {
            return new KeyValuePair<short, string>(source.CODIGO, source.NOME);
        }

        public static SegmentoDto MapDto(this CRMSEGMENTO source)
        {
            return new SegmentoDto()
            {
                Codigo = source.CODIGO,
                Nome = source.NOME,
                Sistema = source.SISTEMA == Consumer.CommonObjects.OpcoesSN.Sim,
            };
        }

        public static void Map(this SegmentoDto source, CRMSEGMENTO dest)
        {
            dest.CODIGO = source.Codigo;
            dest.NOME = source.Nome;
            // Reverses the Sim test: true is stored as Sim and false as Nao. Any other SISTEMA
            // value read earlier comes back as Nao after a round trip.
            dest.SISTEMA = source.Sistema ? CommonObjects.OpcoesSN.Sim : CommonObjects.OpcoesSN.Nao;
        }
    }
}
