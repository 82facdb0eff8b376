/*
 * Drives the kitchen preparation monitor. Index lists the kitchens, and partial views load each
 * kitchen's recent items, either as a flat list or grouped by order, for the production or
 * delivery stage. POST actions mark single items or whole orders as produced and/or delivered.
 * Each state change calls a marker on the inherited db context and then SaveChanges, so nothing is
 * stored until that save. Marking production also records the kitchen code in the shared
 * AppSettings.ItensProntosParaEntrega list.
 */
using Consumer.Resources.Mobile.Comanda.Controllers;
using Consumer.Resources.Mobile.Comanda.Views.Monitor;
using Consumer.Services.Config;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Mobile.App_Code;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Controllers
{
    /// <summary>
    /// Every action needs an authenticated user in the MonitorPreparo role.
    /// </summary>
    [Authorize(Roles = "MonitorPreparo")]
    public class MonitorController : CALVONO.Consumer.Mobile.Controllers.BaseController
    {
        public ActionResult Index()
        {
            var configs = new ConfiguracaoService(null, this.db);

            ViewBag.MonitorPreparoSolicitarConfirmacao = configs.RetornarConfiguracao<bool>(ParametrosEnum.MonitorPreparoSolicitarConfirmacao).Model;

            // Every kitchen is loaded, with no filter, and becomes the model for the monitor page.
            return View(db.COZINHAS.ToList());
        }

        public PartialViewResult Produzir(int id, string acao = "Produzir")
        {
            return ObterItensPendentes(id, acao, false);
        }

        /// <summary>
        /// Retórna a view do monitor de preparo para o modelo de agrupamento por pedido
        /// </summary>
        /// <param name="id">Código da cozinha</param>
        /// <param name="acao">Ação referente a view. Produzir=Preparo/demais=Entrega</param>
        /// <returns>Retorna uma View Parcial com os pedidos agrupado pelo código CODIGOPEDIDO</returns>
        public PartialViewResult ProduzirPorPedido(int id, string acao = "Produzir")
        {
            return ObterItensPendentes(id, acao, true);
        }

        /// <summary>
        /// Both item-list actions share this method. acao must equal "Produzir" exactly (a
        /// case-sensitive comparison) to get the production query; any other value, null included,
        /// gets the delivery query. The configured hour limit bounds how far back items are shown.
        /// </summary>
        private PartialViewResult ObterItensPendentes(int id, string acao, bool agruparPorPedidos)
        {
            var itens = new List<ITENSPEDIDO>();
            var configs = new ConfiguracaoService(null, this.db);
            var limitehoras = configs.RetornarConfiguracao<int>(ParametrosEnum.MonitorPreparoTempoVisibilidade).Model;

            if (acao == "Produzir")
            {
                // The window is measured from the server's local clock. For example, a limit of 4
                // at 14:00 keeps items registered from 10:00 onward.
                var dataInicial = DateTime.Now.AddHours(-limitehoras);

                // Totem orders appear only once DATAFECHAMENTO is set; orders from other origins
                // pass this check as they are. A delivery order is kept only if it is not
                // scheduled or its STATUS is "P".
                var consulta = db.ITENSPEDIDO.ListarCozinhaProducao(id)
                    .Where(i => i.DATAHORACADASTRO >= dataInicial &&
                                (i.PEDIDOS.CODIGOPEDIDOORIGEM != (int)PedidoOrigens.Totem || (i.PEDIDOS.CODIGOPEDIDOORIGEM == (int)PedidoOrigens.Totem && i.PEDIDOS.DATAFECHAMENTO != null))
                    )
                .Where(i => //pedido não é delivery OU
                            //(pedido é delivery E não agendado) OU
                            //(pedido é delivery e já foi aceito pelo atendente)
                       i.PEDIDOS.DELIVERY == null ||
                       i.PEDIDOS.DELIVERY.AGENDADO == false ||
                       i.PEDIDOS.DELIVERY.STATUS == "P"
                    );

                var sistemaDeDelivery = configs.RetornarConfiguracao<bool>(ParametrosEnum.SdAtivo).Model;

                if (sistemaDeDelivery)
                {
                    // With the delivery system on, an item is kept if its order has a nonzero
                    // NUMERO, or belongs to a delivery group, or is not a deliver-to-address type.
                    // So an address delivery with NUMERO 0 and no group stays hidden.
                    consulta = consulta.Where(q => q.PEDIDOS.NUMERO != 0 || q.PEDIDOS.PEDIDOGRUPOENTREGA != null || q.PEDIDOS.DELIVERY.CODIGOTIPOENTREGA != (int)EntregaTipos.DeliveryEntregarNoEndereco);
                }

                itens = consulta.ToList();

                ViewBag.Acao = IndexRes.Producao;
            }
            else
            {
                try
                {
                    // The hour limit goes to the query itself. If the query throws, the error is
                    // logged and the view gets an empty list instead of failing.
                    itens = db.ITENSPEDIDO.ListarCozinhaEntrega(id, limitehoras).ToList();
                }
                catch (Exception ex)
                {
                    AppFacade.Logger.WriteException(ex);
                    itens = new List<ITENSPEDIDO>();
                }

                ViewBag.Acao = IndexRes.Entrega;
            }

            ViewBag.LimiteHoras = limitehoras;
            // A value of "M" shows "Mesa"; any other value shows "Comanda".
            ViewBag.MesaOuComanda = db.CONFIG.FirstOrDefault().MESAOUCOMANDA == "M" ? "Mesa" : "Comanda";
            // The order password is shown only when UTILIZAR is exactly "S".
            ViewBag.ExibePedidoSenha = db.PEDIDOSENHA.FirstOrDefault().UTILIZAR == "S" ? true : false;


            //caso esteja agrupando por pedidos
            if (agruparPorPedidos)
            {
                //listar os codigos dos pedidos desses itens
                var idsPedidos = itens.Select(i => i.CODIGOPEDIDO).Distinct().ToList();

                // The distinct order codes keep the order in which they first appear in itens, and
                // the grouped view builds its groups from them.
                ViewBag.IdsPedidos = idsPedidos;
            }

            // Casting to int? makes Max return null on an empty list rather than throw.
            ViewBag.MaxItemPedido = itens?.Max(i => (int?)i.CODIGO);

            return PartialView(itens);
        }

        /// <summary>
        /// id is the item's CODIGO. An unknown code returns 404.
        /// </summary>
        public ActionResult ModoPreparo(int id)
        {
            //pesquisa o item pedido pelo seu CODIGO = ID passado no parâmetro
            // da action
            var itempedido = db.ITENSPEDIDO.Find(id);

            if (itempedido == null)
            {
                return HttpNotFound();
            }

            var configs = new ConfiguracaoService(null, this.db);

            ViewBag.ImagemPadrao = configs.RetornarConfiguracao<string>(ParametrosEnum.ImagemPadrao).Model;

            return PartialView(itempedido);
        }

        //eventos (apenas grava os campos ) ligados às ações em cada item no monitor de preparo
        [HttpPost()]
        public JsonResult MarcarProduzido(int codigoItemPedido, int codigoCozinha)
        {
            // The marker only stages the change; the next line persists it.
            db.ITENSPEDIDO.MarcarProduzido(codigoItemPedido, CurrentUserComanda.CodigoContato);

            db.SaveChanges();

            //avisar ao cliente que o item está pronto para entrega
            if (!AppSettings.ItensProntosParaEntrega.Contains(codigoCozinha))
            {
                AppSettings.ItensProntosParaEntrega.Add(codigoCozinha);
            }

            return Json(new { msg = MonitorControllerRes.Pronto, id = codigoItemPedido, codigoCozinha });
        }

        [HttpPost()]
        public ActionResult MarcarProduzidoEntregue(int codigoItemPedido, int codigoCozinha)
        {
            // Both marks are saved in a single SaveChanges. Unlike MarcarProduzido, this action
            // does not add the kitchen to ItensProntosParaEntrega.
            db.ITENSPEDIDO.MarcarProduzido(codigoItemPedido, CurrentUserComanda.CodigoContato);

            db.ITENSPEDIDO.MarcarEntregue(codigoItemPedido, CurrentUserComanda.CodigoContato);

            db.SaveChanges();

            return Json(new { msg = MonitorControllerRes.ProntoEntregue, id = codigoItemPedido, codigoCozinha });
        }

        [HttpPost()]
        public ActionResult MarcarEntregue(int codigoItemPedido, int codigoCozinha)
        {
            db.ITENSPEDIDO.MarcarEntregue(codigoItemPedido, CurrentUserComanda.CodigoContato);

            db.SaveChanges();

            return Json(new { msg = MonitorControllerRes.Entregue, id = codigoItemPedido, codigoCozinha });
        }

        [HttpPost]
        public JsonResult MarcarPedidoProduzido(int codigoPedido, int codigoCozinha)
        {
            // Order-level markers receive the kitchen code as well as the order code. The JSON id
            // here is the order code, not an item code.
            db.PEDIDOS.MarcarProduzidoPorPedido(codigoPedido, codigoCozinha, CurrentUserComanda.CodigoContato);

            db.SaveChanges();

            //avisar ao cliente que o item está pronto para entrega
            if (!AppSettings.ItensProntosParaEntrega.Contains(codigoCozinha))
            {
                AppSettings.ItensProntosParaEntrega.Add(codigoCozinha);
            }

            return Json(new { msg = MonitorControllerRes.Pronto, id = codigoPedido, codigoCozinha });
        }

        [HttpPost()]
        public ActionResult MarcarPedidoProduzidoEntregue(int codigoPedido, int codigoCozinha)
        {
            // Both order-level marks are staged before one save, so they are stored together.
            db.PEDIDOS.MarcarProduzidoPorPedido(codigoPedido, codigoCozinha, CurrentUserComanda.CodigoContato);

            db.PEDIDOS.MarcarEntreguePorPedido(codigoPedido, codigoCozinha, CurrentUserComanda.CodigoContato);

            db.SaveChanges();

            return Json(new { msg = MonitorControllerRes.ProntoEntregue, id = codigoPedido, codigoCozinha });
        }

        [HttpPost()]
        public ActionResult MarcarPedidoEntregue(int codigoPedido, int codigoCozinha)
        {
            db.PEDIDOS.MarcarEntreguePorPedido(codigoPedido, codigoCozinha, CurrentUserComanda.CodigoContato);

            db.SaveChanges();

            return Json(new { msg = MonitorControllerRes.Entregue, id = codigoPedido, codigoCozinha });
        }

        //limpa todos os itens da acao (acao) na cozinha (codigoCozinha)
        [HttpPost()]
        public ActionResult LimparTodos(int codigoCozinha, string acao)
        {
            // The JSON reply carries the success message whatever the result; a failed result is
            // only written to the log.
            var result = AppFacade.CriarServiceFactory().CriarMonitorPreparoService(null).LimparPorCozinha(codigoCozinha, acao, CurrentUserComanda.CodigoContato);

            if (!result.Success)
            {
                AppFacade.Logger?.WriteResponse(result);
            }

            return Json(new { msg = MonitorControllerRes.ItensSucesso });
        }
    }
}
