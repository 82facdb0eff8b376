/*
 * Converts order item entities (ITENSPEDIDO) into the item DTOs and view models used by the order
 * services, and copies a PedidoItemDto back onto an entity. Most public mappers start with
 * MapObject and then overwrite chosen properties. Along the way they turn "S"/"N" flag columns
 * into booleans and nullable columns into defaults. Two private helpers hold shared assignments:
 * MapItemBase fills the ItemBase fields for MapVisaoItem, and MapItemValor fills the IItemValor
 * fields for MapItemModel and MapItemValorModel. Several mappers read the PRODUTODETALHE.PRODUTOS
 * navigation, so those relations must be loaded on the entity.
 */
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System.Linq;

namespace Consumer.Services.V20.Pedidos
{
    public static class MapperItem
    {
        /// <summary>
        /// Sets the ItemBase fields; ValorTotal here takes ValorTotalIncluindoFilhos, whereas
        /// MapItemValor copies the VALORTOTAL column directly.
        /// </summary>
        private static void MapItemBase(this ITENSPEDIDO self, ItemBase item)
        {
            // CODIGOITEMPEDIDOTIPO must have a value, because .Value on an empty nullable throws
            // InvalidOperationException.
            item.TipoItem = (PedidoItemTipos)self.CODIGOITEMPEDIDOTIPO.Value;
            item.ValorUnitario = self.VALORUNITARIO;
            item.ValorItem = self.VALORITEM;
            item.ValorTotal = self.ValorTotalIncluindoFilhos;
        }

        public static PedidoItemDto Map(this ITENSPEDIDO source)
        {
            // The assignments below run after MapObject, so they override whatever it set for the
            // same properties.
            var dest = source.MapObject<PedidoItemDto>();

            // An item counts as active as long as it has no deletion date.
            dest.Ativo = !source.DATADELETE.HasValue;
            // Only the exact string "S" gives true; "N", null or any other text gives false.
            dest.ImpressaoSolicitada = source.IMPRESSO == "S";
            dest.JuncaoMesaSolicitada = source.JUNCAOMESA == "S";
            dest.FichaConsumoImpressa = source.IMPRESSOFICHACONSUMO == "S";
            dest.CadastradoEm = source.DATAHORACADASTRO;
            dest.ExcluidoEm = source.DATADELETE;
            dest.ProduzidoEm = source.DATAHORAPRODUZIDO;
            dest.EntregueEm = source.DATAHORAENTREGUE;
            // Missing version numbers become 0.
            dest.VersaoRegistro = source.VERSAOREG.GetValueOrDefault();
            dest.VersaoSincronizada = source.VERSAOSINC.GetValueOrDefault();

            dest.ValorTotal = source.ValorTotal;

            return dest;
        }

        public static void Map(this PedidoItemDto source, ITENSPEDIDO dest)
        {
            source.CopyPropertiesTo(dest);
            // The reverse mapping always writes "S" or "N", so a null flag that Map read as false
            // comes back as "N".
            dest.IMPRESSO = source.ImpressaoSolicitada ? "S" : "N";
            dest.JUNCAOMESA = source.JuncaoMesaSolicitada ? "S" : "N";
            dest.IMPRESSOFICHACONSUMO = source.FichaConsumoImpressa ? "S" : "N";
            dest.DATAHORACADASTRO = source.CadastradoEm;
            dest.DATADELETE = source.ExcluidoEm;
            dest.DATAHORAPRODUZIDO = source.ProduzidoEm;
            dest.DATAHORAENTREGUE = source.EntregueEm;
        }

        public static PedidoItemVisaoModel MapPedidoItemVisao(this ITENSPEDIDO source)
        {
            var dest = source.MapObject<PedidoItemVisaoModel>();

            dest.Ativo = !source.DATADELETE.HasValue;
            // Same flag logic as Map, but compared against OpcoesSN.Sim instead of a literal.
            dest.ImpressaoSolicitada = source.IMPRESSO == Consumer.CommonObjects.OpcoesSN.Sim;
            dest.JuncaoMesaSolicitada = source.JUNCAOMESA == Consumer.CommonObjects.OpcoesSN.Sim;
            dest.FichaConsumoImpressa = source.IMPRESSOFICHACONSUMO == Consumer.CommonObjects.OpcoesSN.Sim;
            dest.CadastradoEm = source.DATAHORACADASTRO;
            dest.ExcluidoEm = source.DATADELETE;
            dest.ProduzidoEm = source.DATAHORAPRODUZIDO;
            dest.EntregueEm = source.DATAHORAENTREGUE;
            dest.Observacao = source.DETALHES;
            dest.TipoItem = (PedidoItemTipos)source.CODIGOITEMPEDIDOTIPO.Value;
            dest.OrigemEnum = (PedidoOrigens)source.CODIGOPEDIDOORIGEM;
            dest.PrecoCusto = source.PRECOCUSTO;
            dest.ValorUnitario = source.VALORUNITARIO.GetValueOrDefault();
            // ValorItem receives the entity's ValorTotal rather than VALORITEM as in MapItemBase,
            // while ValorTotal receives ValorTotalIncluindoFilhos.
            dest.ValorItem = source.ValorTotal;
            dest.ValorComplemento = source.VALORCOMPLEMENTO;
            dest.ValorFilho = source.VALORFILHO;
            dest.ValorTotal = source.ValorTotalIncluindoFilhos;
            // ImpressaoRealizada is three-state: true for Sim, false for Nao, and null for any
            // other ImpressoOrNull value, including null.
            dest.ImpressaoRealizada = null;

            if (source.ImpressoOrNull == Consumer.CommonObjects.OpcoesSN.Sim)
            {
                dest.ImpressaoRealizada = true;
            }

            if (source.ImpressoOrNull == Consumer.CommonObjects.OpcoesSN.Nao)
            {
                dest.ImpressaoRealizada = false;
            }

            // Requires the PRODUTODETALHE and PRODUTOS navigations to be non-null, otherwise a
            // NullReferenceException is thrown.
            dest.CodigoProduto = source.PRODUTODETALHE.PRODUTOS.CODIGO;
            dest.CodigoPersonalizado = source.PRODUTODETALHE.PRODUTOS.CODIGOPERSONALIZADO;
            // CONTATOS is read only when a collaborator code exists, and items without one get an
            // empty name.
            dest.NomeColaborador = source.CODIGOCOLABORADOR.HasValue ? source.CONTATOS.NOME : "";
            return dest;
        }

        /// <summary>
        /// Shared by MapItemModel and MapItemValorModel; a null QUANTIDADE becomes 0, and
        /// ValorTotal comes straight from the VALORTOTAL column.
        /// </summary>
        private static void MapItemValor(this ITENSPEDIDO self, IItemValor item)
        {
            item.TipoItem = (PedidoItemTipos)self.CODIGOITEMPEDIDOTIPO.Value;
            item.OrigemEnum = (PedidoOrigens)self.CODIGOPEDIDOORIGEM;
            item.Quantidade = self.QUANTIDADE.GetValueOrDefault();
            item.PrecoCusto = self.PRECOCUSTO;
            item.ValorUnitario = self.VALORUNITARIO;
            item.ValorItem = self.VALORITEM;
            item.ValorComplemento = self.VALORCOMPLEMENTO;
            item.ValorFilho = self.VALORFILHO;
            item.ValorTotal = self.VALORTOTAL;
        }

        public static VisaoItemModel MapVisaoItem(this ITENSPEDIDO self)
        {
            var item = self.MapObject<VisaoItemModel>();

            self.MapItemBase(item);

            item.Observacao = self.DETALHES;

            return item;
        }

        public static ItemModel MapItemModel(this ITENSPEDIDO self)
        {
            // Built with new instead of MapObject, so only the properties set below are filled.
            var item = new ItemModel();

            self.MapItemValor(item);

            item.Codigo = self.CODIGO;
            item.CodigoProdutoDetalhe = self.CODIGOPRODUTODETALHE.Value;
            item.CodigoProduto = self.PRODUTODETALHE.PRODUTOS.CODIGO;
            item.NomeProduto = self.NOMEPRODUTO;
            item.CodigoColaborador = self.CODIGOCOLABORADOR;
            // Unlike MapPedidoItemVisao, this is a plain bool: anything but Sim, including null,
            // gives false.
            item.ImpressaoRealizada = self.IMPRESSO == Consumer.CommonObjects.OpcoesSN.Sim;

            // Only the first linked promotion is taken; with no promotions, CodigoPromocao keeps
            // its default.
            if (self.PROMOCAO != null && self.PROMOCAO.Count > 0)
            {
                item.CodigoPromocao = self.PROMOCAO.FirstOrDefault().CODIGO;
            }

            if (self.ITEMPEDIDOWIZARDOPCAO != null)
            {
                item.CodigoOpcaoWizardSelecionada = self.ITEMPEDIDOWIZARDOPCAO.CODIGOWIZARDOPCAO;
            }

            // CodigoItemOrigem is left untouched when the entity has no origin item.
            if (self.CODIGOITEMORIGEM.HasValue)
                item.CodigoItemOrigem = self.CODIGOITEMORIGEM;

            return item;
        }

        public static ItemValorModel MapItemValorModel(this ITENSPEDIDO self)
        {
            var item = self.MapObject<ItemValorModel>();

            self.MapItemValor(item);

            // The wizard option code is copied only when the item has a selected wizard option.
            if (self.ITEMPEDIDOWIZARDOPCAO != null)
            {
                item.CodigoOpcaoWizardSelecionada = self.ITEMPEDIDOWIZARDOPCAO.CODIGOWIZARDOPCAO;
            }

            return item;
        }

        public static PedidoItemDevolucao MapPedidoItemDevolucao(this ITENSPEDIDO source)
        {
            var dest = source.MapObject<PedidoItemDevolucao>();
            // The return description is the product name stored on the item.
            dest.Descricao = source.NOMEPRODUTO;
            return dest;
        }
    }
}
