/*
 * Maps CRMTIPOCAMPANHA to TipoCampanhaModel, TipoCampanhaDto or a code/name pair, and copies a
 * TipoCampanhaDto back onto an existing entity. SISTEMA, an OpcoesSN value, becomes a bool that is
 * true only for Sim and is written back as Sim or Nao.
 */
using Consumer.ServiceAbstractions.Services.Crm.TipoCampanha;
using CALVONO.Consumer.Data.Entities;
using System.Collections.Generic;

namespace Consumer.Services.V20.Crm.Mappers
{
    public static class MapperTipoCampanha
    {
        public static TipoCampanhaModel Map(this CRMTIPOCAMPANHA source)
        {
            return new TipoCampanhaModel()
            {
                Codigo = source.CODIGO,
                Nome = source.NOME,
                Sistema = source.SISTEMA == Consumer.CommonObjects.OpcoesSN.Sim,
            };
        }

        public static KeyValuePair<short, string> MapKV(this CRMTIPOCAMPANHA source)
        {
            return new KeyValuePair<short, string>(source.CODIGO, source.NOME);
        }

        public static TipoCampanhaDto MapDto(this CRMTIPOCAMPANHA source)
        {
            return new TipoCampanhaDto()
            {
                Codigo = source.CODIGO,
                Nome = source.NOME,
                Sistema = source.SISTEMA == Consumer.CommonObjects.OpcoesSN.Sim,
            };
        }

        /// <summary>
        /// CODIGO is overwritten too, so dest takes the DTO's code. A SISTEMA value other than Sim
        /// or Nao that was read earlier comes back as Nao.
        /// </summary>
        public static void Map(this TipoCampanhaDto source, CRMTIPOCAMPANHA dest)
        {
            dest.CODIGO = source.Codigo;
            dest.NOME = source.Nome;
            dest.SISTEMA = source.Sistema ? Consumer.CommonObjects.OpcoesSN.Sim : Consumer.CommonObjects.OpcoesSN.Nao;
        }
    }
}
