/*
 * Builds the delivery-person coupon for one order. MontarCupom fetches the order summary, stores
 * it in the resumo field, and then walks the items. Each top-level item and each of its children
 * becomes a printed line of quantity and name, followed by one line per complement. Formatting is
 * delegated to FormatacaoImpressao with observations turned off, and the prices it computes are
 * not printed here.
 */
using System.Collections.Generic;
using Consumer.Impressao.Services.Utils;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels.Commom;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;

namespace Consumer.Impressao.Services
{
    public class CupomEntregadorV2 : CupomBaseV2
    {
        ResumoEntregadorInfo resumo;

        public CupomEntregadorV2(IServiceFactory factory, CupomSettings settings)
            : base(factory, settings)
        {
        }

        /// <summary>
        /// ResumirTotal follows the coupon settings, complements are always formatted and
        /// observations never are.
        /// </summary>
        private FormatacaoItemParam CriarParametroFormatacao()
        {
            return new FormatacaoItemParam
            {
                ResumirTotal = Settings.ResumirTotal,
                ExibeObservacoes = false,
                ExibeComplementos = true,
            };
        }

        public void MontarCupom(int codPedido)
        {
            var vendaHubSvc = factory.CriarVendaHubService();

            var resumoResp = factory.CriarResumoCupomService().CriarResumoEntregador(codPedido);
            // A failed summary response stops the build here, before any line is added.
            resumoResp.ThrowWhenFalse();
            resumo = resumoResp.Model;


            AdicionarItens(resumo.Itens);
        }

        void AdicionarItem(ImpressaoPedidoItem item, ImpressaoPedidoItem pai, string margem)
        {
            var margemFilho = margem + ImpressaoConstantes.tab1;

            PedidoItemImpressao pedidoItemImpressao;

            var paramFormatacao = CriarParametroFormatacao();
            paramFormatacao.Margem = margem;

            pedidoItemImpressao = FormatacaoImpressao.FormatarItem(paramFormatacao, item, pai);

            // Only top-level items get a leading line break, so each order item starts its own
            // block and its children follow directly below it.
            string linha = pai == null ? "\n" : "";

            AddItem(linha + margem + pedidoItemImpressao.Quantidade + pedidoItemImpressao.Nome + ";");

            foreach (var complemento in item.Complementos)
            {
                var complementoPrint = FormatacaoImpressao.FormatarComplemento(paramFormatacao, complemento, item, pai);

                // FormatarComplemento returns null for zero-quantity complements, and those are
                // skipped.
                if (complementoPrint != null)
                {
                    AddItem(complementoPrint.Quantidade + complementoPrint.Nome + ";");
                }
            }
        }

        void AdicionarItens(IEnumerable<ImpressaoPedidoItem> itens)
        {
            string margem = "";
            string margemFilho = margem + ImpressaoConstantes.tab1;


            foreach (var item in itens)
            {
                AdicionarItem(item, null, margem);

                // Only one level of children is printed, so a child's own Filhos are not visited.
                // Children are indented by tab1 (two spaces).
                foreach (var child in item.Filhos)
                {
                    AdicionarItem(child, item, margemFilho);
                }
            }
        }
    }
}
