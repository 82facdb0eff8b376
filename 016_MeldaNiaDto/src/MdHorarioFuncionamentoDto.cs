using System;

namespace MeldaNia.Dto
{
    public class MdHorarioFuncionamentoDto
    {
        public MdHorarioFuncionamentoDto()
        {
            
        }

        public long Codigo { get; set; }
        
        public int CodigoCardapio { get; set; }
        
        public int DiaSemana { get; set; }

        /// <summary>
        /// Abbreviated day name in the current thread culture, upper-cased; DiaSemana is cast to
        /// DayOfWeek, so 0 is Sunday and 6 is Saturday.
        /// </summary>
        public string DiaSemanaExtenso
        {
            get
            {
                return System.Globalization.DateTimeFormatInfo.CurrentInfo.GetAbbreviatedDayName((DayOfWeek)this.DiaSemana).ToUpper();
            }
        }

        /// <summary>
        /// Precisei criar dessa forma para permitir a edição da Grid de Horarios de Funcionamento
        /// pois o DevExtreme obriga o campo ser DateTime para permitir a edição
        /// </summary>
        public DateTime HorarioInicioGridColumn
        {
            get
            {
                var currentDate = DateTime.Now;
                // Today's date plus the opening hour and minute; seconds are dropped and the date
                // part carries no meaning.
                return new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, this.HorarioInicio.Hours, this.HorarioInicio.Minutes, 0);
            }
        }

        public TimeSpan HorarioInicio { get; set; }

 
        /// <summary>
        /// Precisei criar dessa forma para permitir a edição da Grid de Horarios de Funcionamento
        /// pois o DevExtreme obriga o campo ser DateTime para permitir a edição
        /// </summary>
        public DateTime HorarioFimGridColumn
        {
            get
            {
                var currentDate = DateTime.Now;
                // Same construction as HorarioInicioGridColumn; the date part changes each day, so
                // only the time should be read back.
                return new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, this.HorarioFim.Hours, this.HorarioFim.Minutes, 0);
            }
        }

        /// <summary>
        /// May be earlier than HorarioInicio; this type keeps no rule ordering the two.
        /// </summary>
        public TimeSpan HorarioFim { get; set; }

        public DateTime DataInsert { get; set; }

        public DateTime? DataUpdate { get; set; }

        public DateTime? DataDelete { get; set; }
    }
}
