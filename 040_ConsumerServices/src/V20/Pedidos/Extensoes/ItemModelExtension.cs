/*
 * Extension methods that edit an ItemModel in place. They build its observation text, reset its
 * print flag and price fields, and add or remove the promotion marker that
 * ConstantesPromocao.Promo appends to the product name.
 */
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Promocoes.PromocaoModels;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.V20.Pedidos.Extensoes
{
    public static class ItemModelExtension
    {
        public static string FormatarObservacao(this ItemModel item)
        {
            string observacao = "";

            // Without an Observacao object the result is empty even when ItensFichaRemocao has
            // entries, because the removal items are only read after this check.
            if (item.Observacao == null) return observacao;

            var lstObs = new List<string>();

            if (!string.IsNullOrEmpty(item.Observacao.Livre))
            {
                lstObs.Add(item.Observacao.Livre);
            }

            if (item.Observacao.Lista != null && item.Observacao.Lista.Any())
            {
                lstObs.AddRange(item.Observacao.Lista.Select(r => r.Descricao));
            }

            if (item.ItensFichaRemocao != null && item.ItensFichaRemocao.Any())
            {
                lstObs.AddRange(item.ItensFichaRemocao.Select(r => r.Descricao));
            }

            if (lstObs.Count > 0)
            {
                // Parts are joined with commas in this order: free text, then list descriptions,
                // then removal-item descriptions.
                observacao = lstObs.Concatenar(",", true);
            }

            return observacao;

        }

        public static void LimparImpressao(this ItemModel self)
        {
            self.ImpressaoRealizada = false;
        }

        /// <summary>
        /// Zeroes the code and cost and clears the promotion, collaborator and every computed
        /// value. ValorUnitario is cleared only when requested, so a caller can keep the unit
        /// price.
        /// </summary>
        public static void LimparValores(this ItemModel self, bool valorUnitario)
        {
            self.Codigo = 0;
            self.CodigoPromocao = null;
            self.CodigoColaborador = null;
            self.PrecoCusto = 0;

            if (valorUnitario)
                self.ValorUnitario = null;

            self.ValorItem = null;
            self.ValorComplemento = null;
            self.ValorFilho = null;
            self.ValorTotal = null;
        }

        public static void AplicarPromocao(this ItemModel self, int codPromocao)
        {
            // The suffix check makes repeated calls append the marker only once. A null
            // NomeProduto throws here.
            if (!self.NomeProduto.EndsWith(ConstantesPromocao.Promo))
            {
                self.NomeProduto += ConstantesPromocao.Promo;
            }
            self.CodigoPromocao = codPromocao;
        }

        public static void RemoverPromocao(this ItemModel self, bool limparValorUnitario)
        {
            if (self.NomeProduto.EndsWith(ConstantesPromocao.Promo))
            {
                // Replace removes every occurrence of the marker text in the name, not only the
                // trailing one.
                self.NomeProduto = self.NomeProduto.Replace(ConstantesPromocao.Promo, "");
            }
            if (self.CodigoPromocao != null) self.CodigoPromocao = null;

            if (limparValorUnitario) self.ValorUnitario = null;
        }
    }
}
