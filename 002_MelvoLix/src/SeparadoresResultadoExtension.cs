/*
 * Lists the separator strings that RetornoBase tries in order, taken from the Description of each
 * SeparadoresResultado member: pipe, then semicolon, then comma.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVONO.Common;

namespace MelvoLix
{
    public static class SeparadoresResultadoExtension
    {
        private static List<string> ObterListaSeparadores()
        {
            return new List<string>()
            {
                EnumHelper.GetDescription(SeparadoresResultado.Pipe),
                EnumHelper.GetDescription(SeparadoresResultado.PontoVirgula),
                EnumHelper.GetDescription(SeparadoresResultado.Virgula)
            };
        }

        public static string[] ListarSeparadores()
        {
            return ObterListaSeparadores().ToArray();
        }

        /// <summary>
        /// Moves the chosen separator to the front and keeps the others in their order. For
        /// example, starting with comma gives comma, pipe, semicolon. A description not in the list
        /// is still inserted first, which makes four entries.
        /// </summary>
        public static string[] ListarSeparadores(this SeparadoresResultado iniciarPor)
        {
            string cabeca = EnumHelper.GetDescription(iniciarPor);

            List<string> saida = ObterListaSeparadores();

            if (saida.IndexOf(cabeca) >= 0)
            {
                saida.Remove(cabeca);
            }

            saida.Insert(0, cabeca);

            return saida.ToArray();
        }
    }
}
