/*
 * Carries the parameters for a PafNfce file: a date period, a stock type, a filter of product
 * detail codes and a flag for validating product fields.
 */
using Consumer.CommonObjects;
using System;
using System.Collections.Generic;
using Consumer.Services.Fiscal.UFs.SC.Arquivos.PafNfce;
using CALVONO.Common;



namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.PafNfce
{
    public class ArquivoPafNfceParam
    {
        public Intervalo<DateTime> Periodo { get; set; }
        public TiposEstoque TiposEstoque { get; set; }
        public List<int> FiltroCodigoProdutoDetalhe { get; set; }
        public bool ValidaCamposProduto { get; set; }

        /// <summary>
        /// Defaults are total stock, an empty filter list and validation switched on, while Periodo
        /// stays null until the caller sets it.
        /// </summary>
        public ArquivoPafNfceParam()
        {
            this.TiposEstoque = TiposEstoque.EstoqueTotal;
            FiltroCodigoProdutoDetalhe = new List<int>();
            ValidaCamposProduto = true;
        }

    }
}
