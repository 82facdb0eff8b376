/*
 * Registers the Cardapio MVC area's URL routes, each limited to the area's Controllers namespace
 * so that same-named controllers elsewhere are not chosen. Routing tries routes in the order they
 * are added, and the first match wins. The fixed Produto action routes therefore come first, then
 * the one-segment category route, then the generic default.
 */
using System.Web.Mvc;

namespace CALVONO.Consumer.Mobile.Areas.Cardapio {
    public class CardapioAreaRegistration : AreaRegistration {
        /// <summary>
        /// Stored as the area value on every route registered below.
        /// </summary>
        public override string AreaName {
            get {
                return "Cardapio";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) {
            context.MapRoute(
                "Cardapio_produtos_default",
                "Cardapio/Produto/Index/{id}",
                new { controller = "Produto", action = "Index", id = UrlParameter.Optional },
                new string[] { "CALVONO.Consumer.Mobile.Areas.Cardapio.Controllers" }
            );

            context.MapRoute(
                "Cardapio_produtos_categoria",
                "Cardapio/Produto/Categoria/{id}",
                new { controller = "Produto", action = "Categoria", id = UrlParameter.Optional },
                new string[] { "CALVONO.Consumer.Mobile.Areas.Cardapio.Controllers" }
            );

            context.MapRoute(
                "Cardapio_produtos_busca",
                "Cardapio/Produto/Busca/{id}",
                new { controller = "Produto", action = "Busca", id = UrlParameter.Optional },
                new string[] { "CALVONO.Consumer.Mobile.Areas.Cardapio.Controllers" }
            );



            context.MapRoute(
                "Cardapio_complementos_combo",
                "Cardapio/Produto/ComplementosObservacoesCombo/{id}",
                new { controller = "Produto", action = "ComplementosObservacoesCombo", id = UrlParameter.Optional },
                new string[] { "CALVONO.Consumer.Mobile.Areas.Cardapio.Controllers" }
            );

            context.MapRoute(
                "Cardapio_complementos_produtotamanho",
                "Cardapio/Produto/ComplementosProdutoTamanhoFracionadoPrincipal/{id}",
                new { controller = "Produto", action = "ComplementosProdutoTamanhoFracionadoPrincipal", id = UrlParameter.Optional },
                new string[] { "CALVONO.Consumer.Mobile.Areas.Cardapio.Controllers" }
            );



            // Reads any single segment after Cardapio/Produto as the category:
            // Cardapio/Produto/Pizzas runs Index with categoria Pizzas, and bare Cardapio/Produto
            // runs Index with none. It must stay after the fixed routes, or Busca would be read as
            // a category.
            context.MapRoute(
                "Cardapio_produtos",
                "Cardapio/Produto/{categoria}",
                new { controller = "Produto", action = "Index", categoria = UrlParameter.Optional },
                new string[] { "CALVONO.Consumer.Mobile.Areas.Cardapio.Controllers" }
            );

            // Fallback for every other Cardapio URL: Cardapio/Produto/Outra/5 has too many
            // segments for the category route, so it lands here as action Outra with id 5.
            context.MapRoute(
                "Cardapio_default",
                "Cardapio/{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional },
                new string[] { "CALVONO.Consumer.Mobile.Areas.Cardapio.Controllers" }
            );
        }
    }
}
