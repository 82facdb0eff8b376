/*
 * Anonymous entry points for setup and utilities. Config reads or receives the database connection
 * settings and checks them against the CONFIG table. QRCode lists tables or comandas for a URL,
 * and GetQRCode renders such a URL as a PNG. Version reports the web assembly's version, and the
 * remaining actions redirect into the Comanda area, one of them after storing the payment-method
 * cookie.
 */
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using Consumer.Services.Config;
using QRCoder;
using Consumer.Common.Mobile;
using Newtonsoft.Json;
using Consumer.Utils.Extensions;
using System.Linq.Expressions;
using System.Web.Security;
using System.Data.Entity.Infrastructure;
using System.IO.Compression;

namespace CALVONO.Consumer.Mobile.Controllers
{
    [AllowAnonymous]
    public class HomeController : BaseController
    {
        public ActionResult Index()
        {
            var config = new ConfiguracaoService(null, db);

            ViewBag.HabilitarPedidos = config.RetornarConfiguracao<bool>(ParametrosEnum.HabilitarPedidos).Model;

            return RedirectToAction("Index", "Home", new { Area = "Comanda" });
        }

        public ActionResult Error()
        {
            return View();
        }

        public ActionResult QRCode(string url)
        {
            // With no url argument, the request's own URL is used with every /Home/QRCode
            // occurrence removed, ignoring case, so the default points back at the site the page
            // came from.
            url = url ?? Regex.Replace(Request.Url.ToString(), "/Home/QRCode", "", RegexOptions.IgnoreCase);

            var mesasOuComandas = db.CONFIG.ListarMesasOuComandas(db.PEDIDOS, db.MESACOMANDABLOQUEADA);

            ViewBag.Url = url;

            return View(mesasOuComandas);
        }

        public ActionResult GetQRCode(string url)
        {
            var qrGenerator = new QRCodeGenerator();
            // Error correction level Q lets the code still be read with roughly a quarter of the
            // symbol damaged.
            var qrCodeData = qrGenerator.CreateQrCode(url, QRCodeGenerator.ECCLevel.Q);
            var qrCode = new QRCode(qrCodeData);

            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Uses 20 pixels per module; ToArray copies the PNG bytes, so the returned file
                // does not depend on the stream that is disposed afterwards.
                qrCode.GetGraphic(20).Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);

                return File(memoryStream.ToArray(), "image/png");
            }
        }

        [AllowAnonymous]
        public ActionResult Config()
        {
            try
            {
                // When a config file exists, it is applied first and then checked through a
                // context created afterwards. Only a CONFIG row sends the user home; otherwise the
                // setup form is shown.
                if (System.IO.File.Exists(FbConfigMobile.Path))
                {
                    var config = JsonConvert.DeserializeObject<FbConfigMobile>(System.IO.File.ReadAllText(FbConfigMobile.Path));

                    Helper.DefinirConfigs(new ConfigOptions() { Server = config.server, Database = config.database, Instance = config.instance, UsePool = config.usepool }, "~/Images/logo.png");

                    using (var consumerContext = new ConsumerContext())
                    {
                        var configuracaoLocal = consumerContext.CONFIG.FirstOrDefault();

                        if (configuracaoLocal != null)
                        {
                            return RedirectToAction("Index", "Home");
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // Any failure reading the file or reaching the database shows the message, clears
                // the applied settings and deletes the file, so the next visit starts with an
                // empty form.
                Danger(e.Message);
                
                Helper.LimparConfigs();
                System.IO.File.Delete(FbConfigMobile.Path);
            }

            return View();
        }

        [AllowAnonymous]
        [HttpPost]
        public ActionResult Config(FormCollection form)
        {
            // Once a config file exists and CONFIG has rows, only ComandaMobile users may post new
            // settings; everyone else gets 401.
            if (System.IO.File.Exists(FbConfigMobile.Path) && !User.IsInRole("ComandaMobile") && db.CONFIG.Any())
            {
                return new HttpUnauthorizedResult();
            }

            string linkImagemLogo = "~/Images/logo.png";

            // A case-insensitive match on the database name picks the other logo; DATABASE must be
            // posted, since it is upper-cased unconditionally.
            if (form["DATABASE"].ToUpper().Contains("SISTEMA PEDIDOS"))
            {
                linkImagemLogo = "~/Images/logo-revenda.png";
            }

            Helper.DefinirConfigs(new ConfigOptions() { Server = form["SERVER"], Database = form["DATABASE"], Instance = form["INSTANCE"], UsePool =  form["POOL"].ToBoolean() }, linkImagemLogo);

            // Redirects to the GET action, which checks the database when a config file exists.
            return RedirectToAction("Config");
        }

        [AllowAnonymous]
        public string Version()
        {
            // The application instance is of the generated global.asax type, so the assembly of
            // its base type is the web application itself.
            return this.HttpContext.ApplicationInstance.GetType().BaseType.Assembly.GetName().Version.ToString();
        }

        [AllowAnonymous]
        public ActionResult ConfigPaymentAvailableLIO(string paymentAvailable)
        {
            // No expiry is set, so this is a browser-session cookie holding the raw text of
            // available payment methods.
            Response.Cookies.Add(new HttpCookie("PaymentMethodsLIO", paymentAvailable));

            return RedirectToAction("Index", "Home", new { Area = "Comanda" });
        }
    }
}
