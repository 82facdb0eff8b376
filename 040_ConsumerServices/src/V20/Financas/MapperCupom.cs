/*
 * Converts coupon and coupon-schedule entities to their models with MapObject, and copies models
 * back onto existing entities with CopyPropertiesTo. MapExibicao builds a display model for a
 * schedule row by filling it from the entity, then setting a weekday name and start and end times
 * placed on today's date.
 */
using Consumer.ServiceAbstractions.Services.Financas.CupomModels;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;

namespace Consumer.Services.V20.Financas
{
    public static class MapperCupom
    {

        public static CupomModel Map(this CUPOM source)
        {
            return source.MapObject<CupomModel>();
        }

        public static void Map(this CupomModel source, CUPOM dest)
        {
            source.CopyPropertiesTo(dest);
        }

        public static CupomAgendaModel Map(this CUPOMAGENDA source)
        {
            return source.MapObject<CupomAgendaModel>();
        }

        public static void Map(this CupomAgendaModel source, CUPOMAGENDA dest)
        {
            source.CopyPropertiesTo(dest);
        }

        /// <summary>
        /// DIASEMANA counts from 0 for Domingo to 6 for Sábado; any other value, such as 7 or -1,
        /// gives "Não Definido".
        /// </summary>
        static String ObterDiaextenso(CUPOMAGENDA agenda)
        {
            if (agenda.DIASEMANA == 0)
                return "Domingo";
            if (agenda.DIASEMANA == 1)
                return "Segunda";
            if (agenda.DIASEMANA == 2)
                return "Terça";
            if (agenda.DIASEMANA == 3)
                return "Quarta";
            if (agenda.DIASEMANA == 4)
                return "Quinta";
            if (agenda.DIASEMANA == 5)
                return "Sexta";
            if (agenda.DIASEMANA == 6)
                return "Sábado";
            return "Não Definido";
        }

        /// <summary>
        /// Only the span's hours and minutes are kept, on the current local date: a span of
        /// 1.02:30:45 becomes today at 02:30:00, dropping both the day and the seconds.
        /// </summary>
        private static DateTime FormatarDataHora(TimeSpan ts)
        {
            var now = DateTime.Now;
            return new DateTime(now.Year, now.Month, now.Day, ts.Hours, ts.Minutes, 0);
        }

        public static CupomAgendaExibicaoModel MapExibicao(this CUPOMAGENDA source)
        {

            // MapObject fills the fields shared with the entity first; the three display fields
            // are then set afterwards, overwriting whatever the mapping put there.
            var exibir = source.MapObject<CupomAgendaExibicaoModel>();
            exibir.DiaSemanaExtenso = ObterDiaextenso(source);
            exibir.HoraInicioGridColumn = FormatarDataHora(source.HORAINICIO);
            exibir.HoraFimGridColumn = FormatarDataHora(source.HORAFIM);
            return exibir;
        }
    }
}
