/*
 * Turns a flat list of order-item entities into one view structure per root entity, running each
 * entity through the caller's mapper before placing it. Parent links follow CODIGOPAI: roots are
 * entries whose CODIGOPAI is null, and a child matches when its CODIGOPAI equals the parent's
 * CODIGO. No data is read here; the whole tree comes from listaTodos, which each level scans again
 * in full.
 */
using Consumer.ServiceAbstractions.Services.Pedidos;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using ItemPedidoModels = Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;

namespace Consumer.Services.V20.Pedidos
{
    public partial class ItemPedidoService : ServiceUnit, IItemPedidoService
    {
        /// <summary>
        /// Builds a tree for each root item from a flat list: items with no parent become the
        /// main group, type 2 children become its add-ons, and any other child becomes a
        /// sub-group. Only two levels are walked, so deeper descendants are left out.
        /// </summary>
        private List<TEstrutura> CriarEstruturaVisaoInternal<TEstrutura, TGrupo, TItem>(IEnumerable<CALVONO.Consumer.Data.Entities.ITENSPEDIDO> listaTodos, Func<CALVONO.Consumer.Data.Entities.ITENSPEDIDO, TItem> mapper)
            where TEstrutura : class, ItemPedidoModels.IItemEstrutura<TGrupo>, new()
            where TGrupo : class, ItemPedidoModels.IItemComplemento<TItem>, new()
            where TItem : class, ItemPedidoModels.IItemSalvo, new()
        {
            var estruturaList = new List<TEstrutura>();

            // ToList snapshots the roots, so each root yields one structure in list order; an
            // empty list, or one with no parentless entries, returns an empty list.
            foreach (var itemprincipal in listaTodos.Where(r => r.CODIGOPAI == null).ToList())
            {
                var item = mapper.Invoke(itemprincipal);

                // The main item goes through MapObject, while complements below take the mapper
                // output as it is.
                var grupoprincipal = new TGrupo()
                {
                    Item = item.MapObject<TItem>(),
                    Complementos = new Common.Misc.Sequences.SequenceList32<TItem>()
                };

                var grupo = new TEstrutura()
                {
                    Principal = grupoprincipal,
                };

                // Only direct children of this root; entries with a null CODIGOPAI never match
                // here.
                var filhos = listaTodos.Where(r => r.CODIGOPAI == itemprincipal.CODIGO).ToList();
                foreach (var filho in filhos)
                {
                    item = mapper.Invoke(filho);

                    if (filho.CODIGOITEMPEDIDOTIPO == (int)CALVONO.Common.PedidoItemTipos.Complemento)
                    {
                        var filhoEstInternal = new Common.Misc.Sequences.Sequence32<TItem>(item);
                        grupoprincipal.Complementos.Add(filhoEstInternal);
                    }
                    else
                    {
                        // A child that is not a complement becomes its own group with an empty
                        // complement list, filled by the loop below.
                        var grupoInternal = new TGrupo()
                        {
                            Item = item.MapObject<TItem>(),
                            Complementos = new Common.Misc.Sequences.SequenceList32<TItem>()
                        };

                        var filhoEst = new Common.Misc.Sequences.Sequence32<TGrupo>(grupoInternal);
                        grupo.Filhos.Add(filhoEst);
                    }
                }

                foreach (var filhoEst in grupo.Filhos)
                {
                    // Grandchildren are matched by the Codigo of the mapped child item, so the
                    // mapper must carry the entity's CODIGO over for this lookup to find anything.
                    foreach (var filho in listaTodos.Where(r => r.CODIGOPAI == filhoEst.Content.Item.Codigo).ToList())
                    {
                        item = mapper.Invoke(filho);

                        // Only complement grandchildren are kept; other types at this depth are
                        // dropped.
                        if (filho.CODIGOITEMPEDIDOTIPO == (int)CALVONO.Common.PedidoItemTipos.Complemento)
                        {
                            var filhoEstInternal = new Common.Misc.Sequences.Sequence32<TItem>(item);
                            filhoEst.Content.Complementos.Add(filhoEstInternal);
                        }
                    }

                }

                estruturaList.Add(grupo);
            }

            return estruturaList;
        }
    }
}
