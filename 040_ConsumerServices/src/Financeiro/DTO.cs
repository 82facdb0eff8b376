/*
 * Generic description and value pairs, plus a group holding one main pair and a list of related
 * pairs.
 */
using System.Collections.Generic;

namespace Consumer.Services.Financeiro
{
    public class GrupoDescricaoValor<T>
    {
        public DescricaoValor<T> Item { get; set; }
        public List<DescricaoValor<T>> Lista { get; set; }
    }


    public class DescricaoValor<T>
    {
        public string Descricao { get; set; }

        public T Valor { get; set; }
    }
}
