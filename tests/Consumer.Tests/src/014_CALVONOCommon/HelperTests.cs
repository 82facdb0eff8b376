/*
 * Tests common helpers. It checks CPF and CNPJ check digits and holidays derived from Easter,
 * including the next working day. It also converts Brasília time to state and city time zones,
 * including past daylight-saving rules, and covers text-to-decimal parsing and expression
 * composition.
 */
using CALVONO.Common;
using CALVONO.Common.Extensions;
using System;
using System.Linq.Expressions;
using Xunit;

namespace Consumer.Tests.Common
{
    public class HelperTests
    {
        [Fact]
        public void CpfAndCnpjCheckDigits()
        {
            Assert.True("529.982.247-25".ValidaCPF());
            Assert.False("529.982.247-24".ValidaCPF());
            // A CPF with all digits the same is rejected even though its check digits compute
            // correctly (1 and 1).
            Assert.False("111.111.111-11".ValidaCPF());
            Assert.True("11.222.333/0001-81".ValidaCNPJ());
            Assert.False("11.222.333/0001-82".ValidaCNPJ());
            // The combined check accepts an unmasked 14-digit value, which is validated as a CNPJ.
            Assert.True("11222333000181".ValidaCPFouCNPJ());
        }

        [Fact]
        public void MovableHolidaysComeFromEaster()
        {
            // The time of day does not affect the holiday check.
            Assert.True(new DateTime(2024, 2, 13, 15, 0, 0).IsHoliday()); // terça de carnaval
            Assert.True(new DateTime(2024, 3, 29).IsHoliday());           // sexta da paixão
            Assert.True(new DateTime(2024, 5, 30).IsHoliday());           // corpus christi
            Assert.True(new DateTime(2025, 4, 20).IsHoliday());           // páscoa
            Assert.False(new DateTime(2024, 2, 14).IsHoliday());
            // From Good Friday, 2024-03-29, the Saturday and Easter Sunday are skipped, so the
            // next working day is Monday, April 1.
            Assert.Equal(new DateTime(2024, 4, 1), new DateTime(2024, 3, 29).NextWorkDay());
        }

        [Fact]
        public void BrasiliaTimeToStateAndCityTimeZone()
        {
            var meioDia = new DateTime(2024, 6, 10, 12, 0, 0);
            // Noon in Brasília becomes 10 in Acre. The city argument can override the state's
            // offset: Manaus gets 11, São Paulo de Olivença gets 10, and Fernando de Noronha gets
            // 13.
            Assert.Equal(10, meioDia.FromBrasiliaTimeTo("AC").Hour);
            Assert.Equal(11, meioDia.FromBrasiliaTimeTo("AM", "Manaus").Hour);
            Assert.Equal(10, meioDia.FromBrasiliaTimeTo("AM", "São Paulo de Olivença").Hour);
            Assert.Equal(13, meioDia.FromBrasiliaTimeTo("PE", "Fernando de Noronha").Hour);
            Assert.Equal(12, meioDia.FromBrasiliaTimeTo("SP").Hour);
            // ObterFuso returns the offset as a signed hh:mm string; Mato Grosso is -04:00 in
            // June.
            Assert.Equal("-04:00", new FusoHorarioHelper().ObterFuso(meioDia, "MT"));

            // Horário de verão 2011/2012: o fim caiu no domingo de carnaval e passou para 26/02.
            Assert.Equal("-02:00", new FusoHorarioHelper().ObterFuso(new DateTime(2012, 2, 20, 12, 0, 0), "SP"));
            Assert.Equal("-03:00", new FusoHorarioHelper().ObterFuso(new DateTime(2012, 2, 27, 12, 0, 0), "SP"));
            // On the same date Bahia stays at -03:00, so the summer-time offset depends on the
            // state as well as the date.
            Assert.Equal("-03:00", new FusoHorarioHelper().ObterFuso(new DateTime(2012, 2, 20, 12, 0, 0), "BA"));
        }

        [Fact]
        public void TextAndExpressionHelpers()
        {
            Assert.True("a".EhValido());
            Assert.False("".EhValido());
            // A one-character string fails when the argument is 2.
            Assert.False("a".EhValido(2));

            // Sem separador as últimas casas são a fração: "5" com duas casas é 0,05.
            Assert.Equal(0.05m, "5".ToDecimalOrNullFromEnUs(2));
            Assert.Equal(123.45m, "12345".ToDecimalOrNullFromEnUs(2));
            // An empty string gives null rather than zero.
            Assert.Null("".ToDecimalOrNullFromEnUs(2));

            Expression<Func<int, int>> dobro = x => x * 2;
            Expression<Func<int, string>> texto = y => "n" + y;
            // Combine feeds the first expression's result into the second: 3 is doubled to 6, then
            // becomes "n6".
            Assert.Equal("n6", dobro.Combine(texto).Compile()(3));
        }
    }
}
