/*
 * Converts CRMCAMPANHA entities to CampanhaModel, CampanhaDto and code/name pairs, and copies a
 * CampanhaDto back onto an existing entity. The model also carries display names read through
 * navigation properties. The DTO and the reverse copy hold only scalar codes, dates and text.
 */
using Consumer.ServiceAbstractions.Services.Crm.Campanhas;
using CALVONO.Consumer.Data.Entities;
using System.Collections.Generic;

namespace Consumer.Services.V20.Crm.Mappers
{
    public static class MapperCampanha
    {
        /// <summary>
        /// CANALENVIO, CRMTIPOCAMPANHA and CRMSTATUSCAMPANHA are read without a null check, so they
        /// must be loaded and non-null or this throws. Only CRMSEGMENTO is read with ?., so a
        /// campaign without a segment gets a null NomeSegmento.
        /// </summary>
        public static CampanhaModel Map(this CRMCAMPANHA source)
        {
            return new CampanhaModel()
            {
                Codigo = source.CODIGO,
                CodigoTipoCampanha = source.CODIGOCRMTIPOCAMPANHA,
                CodigoSegmento = source.CODIGOCRMSEGMENTO,
                CodigoStatusCampanha = source.CODIGOCRMSTATUSCAMPANHA,
                CodigoCanalEnvio = source.CODIGOCANALENVIO,
                CodigoAgenda = source.CODIGOAGENDA,
                Nome = source.NOME,
                Mensagem = source.MENSAGEM,
                InicioEm = source.INICIOEM,
                TerminoEm = source.TERMINOEM,
                ExcluidoEm = source.EXCLUIDOEM,
                NomeCanalEnvio = source.CANALENVIO.NOME,
                NomeTipoCampanha = source.CRMTIPOCAMPANHA.NOME,
                NomeSegmento = source.CRMSEGMENTO?.NOME,
                NomeStatusCampanha = source.CRMSTATUSCAMPANHA.NOME,
            };
        }

        /// <summary>
        /// Pairs the campaign's CODIGO with its NOME and reads no related entities.
        /// </summary>
        public static KeyValuePair<int, string> MapKV(this CRMCAMPANHA source)
        {
            return new KeyValuePair<int, string>(source.CODIGO, source.NOME);
        }

        public static CampanhaDto MapDto(this CRMCAMPANHA source)
        {
            return new CampanhaDto()
            {
                Codigo = source.CODIGO,
                CodigoTipoCampanha = source.CODIGOCRMTIPOCAMPANHA,
                CodigoSegmento = source.CODIGOCRMSEGMENTO,
                CodigoStatusCampanha = source.CODIGOCRMSTATUSCAMPANHA,
                CodigoCanalEnvio = source.CODIGOCANALENVIO,
                CodigoAgenda = source.CODIGOAGENDA,
                Nome = source.NOME,
                Mensagem = source.MENSAGEM,
                InicioEm = source.INICIOEM,
                TerminoEm = source.TERMINOEM,
                ExcluidoEm = source.EXCLUIDOEM,
            };
        }

        /// <summary>
        /// Every mapped column is overwritten on dest, including CODIGO, so dest also takes the
        /// DTO's code. Navigation properties are not touched.
        /// </summary>
        public static void Map(this CampanhaDto source, CRMCAMPANHA dest)
        {
            dest.CODIGO = source.Codigo;
            dest.CODIGOCRMTIPOCAMPANHA = source.CodigoTipoCampanha;
            dest.CODIGOCRMSEGMENTO = source.CodigoSegmento;
            dest.CODIGOCRMSTATUSCAMPANHA = source.CodigoStatusCampanha;
            dest.CODIGOCANALENVIO = source.CodigoCanalEnvio;
            dest.CODIGOAGENDA = source.CodigoAgenda;
            dest.NOME = source.Nome;
            dest.MENSAGEM = source.Mensagem;
            dest.INICIOEM = source.InicioEm;
            dest.TERMINOEM = source.TerminoEm;
            dest.EXCLUIDOEM = source.ExcluidoEm;
        }
    }
}
