/*
 * Checks a date and an hour against allowed windows. The date check rejects holidays, days before
 * a holiday and days before a weekend, then tests a weekday range.
 */
using System;
using CALVONO.Common;

namespace Consumer.Services.Geral
{
	public class CalendarioService
	{
    public bool VerificarDataPropricia(DateTime data, DayOfWeek diaInicial, DayOfWeek diaFinal)
    {
      if (data.IsHoliday())
      {
        return false;
      }

      DateTime proximoDia = data.AddDays(1);
      if (proximoDia.IsHoliday())
      {
        return false;
      }

      // Because the next day is tested, every Friday and Saturday fails here, so a range ending on
      // Friday behaves like one ending on Thursday.
      if (proximoDia.DayOfWeek == DayOfWeek.Saturday || proximoDia.DayOfWeek == DayOfWeek.Sunday)
      {
        return false;
      }

      // The comparison follows DayOfWeek's numeric order, Sunday 0 to Saturday 6, so a wrapping
      // range such as Friday to Monday never matches.
      if (data.DayOfWeek >= diaInicial && data.DayOfWeek <= diaFinal)
      {
        return true;
      }
      return false;
    }

    public bool VerificarHoraPropricia(DateTime data, int horaInicial, int horaFinal)
    {
      // Only the hour is compared and both ends are inclusive, so horaFinal 18 accepts 18:59.
      if (data.Hour >= horaInicial && data.Hour <= horaFinal)
      {
        return true;
      }

      return false;
    }
  }
}
