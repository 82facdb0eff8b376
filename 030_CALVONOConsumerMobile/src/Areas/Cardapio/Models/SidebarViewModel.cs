/*
 * Feeds the sidebar with the category list and an item count that may be null.
 */
using System.Collections.Generic;
using CALVONO.Consumer.Data.Entities;

namespace CALVONO.Consumer.Mobile.Areas.Cardapio.Models {
    public class SidebarViewModel {
        public IEnumerable<ETIQUETAS> Categorias { get; set; }
        public int? ItensParaRevisar { get; set; }
    }

}
