/*
 * Store opening-hours and closing-interruption models, with read-only properties that turn raw
 * fields into Portuguese display text. ShiftMerchantModel parses Start as a time of day, adds
 * Duration minutes to get Close, and formats the resulting span. GetOpeningHoursModel and
 * PutOpeningHoursModel both carry a list of these shifts.
 */
using DeliveryIntegration.Domain.Entities;
using System;
using System.Collections.Generic;

namespace DeliveryIntegration.Domain.Models
{
    public class GetOpeningHoursModel
    {
        public IList<ShiftMerchantModel> Shifts { get; set; }
    }

    public class MerchantInterruptionModel
    {
        /// <summary>
        /// Identificador da interrupção.
        /// </summary>
        public string id { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Descrição")]
        public string description { get; set; }
        [System.ComponentModel.DataAnnotations.Display(Name = "Começa em")]
        public DateTime start { get; set; }
        [System.ComponentModel.DataAnnotations.Display(Name = "Termina em")]
        public DateTime end { get; set; }
        /// <summary>
        /// The output follows the current culture: a March start gives "03 - March" under en-US and
        /// "03 - março" under pt-BR.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Mês")]
        public string month { get { return start.ToString("MM - MMMM"); } }
        [System.ComponentModel.DataAnnotations.Display(Name = "Fechado por")]
        public string closedBy
        {
            get
            {
                // A span of 1 day 2 h 30 min gives "1 dia, 2hrs e 30min"; every other day count,
                // including 0, uses "dias".
                var duration = end - start;
                return $"{duration.Days} di{(duration.Days == 1 ? "a" : "as")}, {duration.Hours}hrs e {duration.Minutes}min";
            }

        }
    }

    public class PutOpeningHoursModel
    {
        public string StoreId { get; set; }
        public IList<ShiftMerchantModel> Shifts { get; set; }
    }

    public class ShiftMerchantModel
    {
        [System.ComponentModel.DataAnnotations.Display(Order = -1)]
        public string Id { get; set; }
        [System.ComponentModel.DataAnnotations.Display(Order = -1)]
        public string StoreId { get; set; }
        [System.ComponentModel.DataAnnotations.Display(Order = -1)]
        public string DayOfWeek { get; set; } // em inglês
        /// <summary>
        /// The value is lowercased before the English day names are replaced, so "MONDAY" gives "1
        /// - segunda-feira". Unmatched text passes through lowercased, and a null DayOfWeek throws.
        /// </summary>
        [System.ComponentModel.DisplayName("Dia da semana")]
        public string DayOfWeekPtBr { get { return DayOfWeek.ToLower().Replace("monday", "1 - segunda-feira").Replace("tuesday", "2 - terça-feira").Replace("wednesday", "3 - quarta-feira").Replace("thursday", "4 - quinta-feira").Replace("friday", "5 - sexta-feira").Replace("saturday", "6 - sábado").Replace("sunday", "7 - domingo"); } }

        /// <summary>
        /// Takes today's date with Start's time, so "18:00:00" becomes today at 18:00; a Start in
        /// any other format throws FormatException.
        /// </summary>
        [System.ComponentModel.DisplayName("Abre")]
        public DateTime Open { get { return DateTime.ParseExact(Start, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture); } }

        /// <summary>
        /// A 300-minute shift starting at 22:00 closes at 03:00 on the next day.
        /// </summary>
        [System.ComponentModel.DisplayName("Fecha")]
        public DateTime Close { get { return Open.AddMinutes(Duration); } }

        [System.ComponentModel.DisplayName("Aberto por")]
        public string openBy
        {
            get
            {
                // The span equals Duration minutes, so 1440 gives "1 dia, 0hrs e 0min".
                var duration = Close - Open;
                return $"{duration.Days} di{(duration.Days == 1 ? "a" : "as")}, {duration.Hours}hrs e {duration.Minutes}min";
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = -1)]
        public string Start { get; set; } // formato deve ser HH:mm:ss
        [System.ComponentModel.DataAnnotations.Display(Order = -1)]
        public int Duration { get; set; } // em minutos
        [System.ComponentModel.DataAnnotations.Display(Order = -1)]
        public bool Enabled { get; set; }
        [System.ComponentModel.DataAnnotations.Display(Order = -1)]
        public DateTime CreatedAt { get; set; }
    }
}
