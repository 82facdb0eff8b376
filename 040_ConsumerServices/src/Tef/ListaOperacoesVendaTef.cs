/*
 * Recognises sale operation names: ValidaOperacoesVendaTef returns true only when the text exactly
 * and case-sensitively equals one of the two entries in Venda.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.Tef
{
    public class ListaOperacoesVendaTef
    {
		public static List<string> Venda
		{
			get
			{
                // A new list is built on each read, so a caller that changes the returned list
                // does not affect later checks.
                return new List<string>() {"Cartao Vender", "PWOPER_SALE" };
			}
		}

        public bool ValidaOperacoesVendaTef(string operacao)
        {
            return Venda.Contains(operacao);
        }

    }
}
