/*
 * Carries transaction search input: a date interval and a free-text Conteudo.
 */
using Consumer.Utils;
using CALVONO.Common;
using System;

namespace Consumer.Services.Tef
{
    public class TefTransacaoPesquisaParam
    {
        public Intervalo<DateTime> Periodo { get; set; }
        public string Conteudo { get; set; }



    }
}
