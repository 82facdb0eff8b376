/*
 * Collects note identifiers, each a code, series and number, into one list that grows item by item
 * or by merging other lists. Adicionar wraps three integers in an IdentificadorNota, and
 * Incorporar appends another list's items in order, keeping duplicates.
 */
using System.Collections.Generic;

namespace Consumer.Services.Fiscal
{
    public class ListaIdentificadorNota
    {
        public List<IdentificadorNota> Itens { get; set; } = new List<IdentificadorNota>();

        public void Adicionar(int codNF, int serie, int numero)
        {
            IdentificadorNota item = new IdentificadorNota
            {
                CodNF  = codNF,
                Serie  = serie,
                Numero = numero
            };

            Itens.Add(item);
        }

        public void Incorporar(ListaIdentificadorNota lista)
        {
            this.Itens.AddRange(lista.Itens);
        }
    }

    public class IdentificadorNota
    {
        public int CodNF { get; set; }
        public int Serie { get; set; }
        public int Numero { get; set; }
    }
}
