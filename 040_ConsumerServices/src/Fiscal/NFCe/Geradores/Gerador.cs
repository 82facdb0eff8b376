/*
 * Turns a field name and a value into one "name=value" line ending in "\n"; GeradorBase builds its
 * output lines from these. Each typed overload converts its value to a string and then calls the
 * string overload, so FormatarItem("x", 5) gives "x=5\n".
 */
using System;

namespace Consumer.Services.Fiscal.NFCe.Geradores
{
    public abstract class Gerador
    {
        private const string SEPARATOR = "=";
        private const string ENTER = "\n";

        protected string FormatarItem(string campo, string valor)
        {
            return campo + SEPARATOR + valor + ENTER;
        }

        protected string FormatarItem(string campo, int valor)
        {
            var inteiro = valor.ToString().Trim();

            return FormatarItem(campo, inteiro);
        }

        protected string FormatarItem(string campo, int? valor)
        {
            // A null int? or long? becomes an empty value, so a null gives "x=\n" instead of
            // failing.
            var inteiro = valor?.ToString() ?? "";

            return FormatarItem(campo, inteiro);
        }

        protected string FormatarItem(string campo, long valor)
        {
            var inteiro = valor.ToString().Trim();

            return FormatarItem(campo, inteiro);
        }

        protected string FormatarItem(string campo, long? valor)
        {
            var inteiro = valor?.ToString() ?? "";

            return FormatarItem(campo, inteiro);
        }

        protected string FormatarItem(string campo, Guid valor)
        {
            var guid = valor.ToString().Trim();

            return FormatarItem(campo, guid);
        }
    }
}
