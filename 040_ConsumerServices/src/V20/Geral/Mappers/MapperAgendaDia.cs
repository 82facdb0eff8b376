/*
 * Converts schedule-day entities to the model and DTO and back. The only non-direct field is the
 * weekday, which is stored as a short and exposed as System.DayOfWeek.
 */
using Consumer.ServiceAbstractions.Services.Geral.AgendaModels;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Geral.Mappers
{
    public static class MapperAgendaDia
    {
        /// <summary>
        /// Cria uma instância de AgendaDiaModel com os dados desta instância de Agenda.
        /// </summary>
        /// <param name="source">Origem</param>
        /// <returns></returns>
        public static AgendaDiaModel Map(this AGENDADIA source)
        {
            return new AgendaDiaModel
            {
                Codigo = source.CODIGO,
                CodigoAgenda = source.CODIGOAGENDA,
                DiaSemana = (System.DayOfWeek)source.DIASEMANA,
                HoraInicio = source.HORAINICIO,
                HoraFim = source.HORAFIM,
                InseridoEm = source.INSERIDOEM,
                AlteradoEm = source.ALTERADOEM,
                ExcluidoEm = source.EXCLUIDOEM,
            };
        }

        public static AgendaDiaDto MapDto(this AGENDADIA source)
        {
            // Same fields and weekday cast as Map, but into the DTO type.
            return new AgendaDiaDto
            {
                Codigo = source.CODIGO,
                CodigoAgenda = source.CODIGOAGENDA,
                DiaSemana = (System.DayOfWeek)source.DIASEMANA,
                HoraInicio = source.HORAINICIO,
                HoraFim = source.HORAFIM,
                InseridoEm = source.INSERIDOEM,
                AlteradoEm = source.ALTERADOEM,
                ExcluidoEm = source.EXCLUIDOEM
            };
        }

        /// <summary>
        /// Popula um registro de Agenda com as informações deste Model.
        /// </summary>
        /// <param name="source">Origem</param>
        /// <param name="dest">Destino</param>
        public static void Map(this AgendaDiaDto source, AGENDADIA dest)
        {
            // Codigo and CodigoAgenda are both overwritten, so this can move an existing row to
            // another key and another schedule.
            dest.CODIGO = source.Codigo;
            dest.CODIGOAGENDA = source.CodigoAgenda;
            // The reverse cast keeps the round trip exact. DayOfWeek.Monday is stored as 1, and 1
            // reads back as Monday.
            dest.DIASEMANA = (short)source.DiaSemana;
            dest.HORAINICIO = source.HoraInicio;
            dest.HORAFIM = source.HoraFim;
            dest.INSERIDOEM = source.InseridoEm;
            dest.ALTERADOEM = source.AlteradoEm;
            dest.EXCLUIDOEM = source.ExcluidoEm;
        }
    }
}
