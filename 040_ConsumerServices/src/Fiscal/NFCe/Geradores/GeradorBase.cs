/*
 * Builds a line-oriented text document for one order's fiscal coupon. The constructors load the
 * first CONFIG and CONFIGNFCE rows and create the product, tax and NF services over the same
 * context. GerarAsync loads the order with its items and the recipient data, runs the virtual
 * section steps in a fixed order, and joins the collected lines into DadosCupom.ConteudoTx2.
 * Subclasses fill the steps through AdicionarItem, which appends to a list that is never cleared,
 * so lines build up over the life of the instance.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Financeiro;
using Consumer.Services.Produto;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using MelvoLix.Commom;

namespace Consumer.Services.Fiscal.NFCe.Geradores
{
    public abstract class GeradorBase : Gerador
    {
        protected ProdutoService srvProduto;
        protected TributoService srvTributo;

        protected NFService srvNF;
        protected TiposAmbiente TipoAmbiente;
        protected CALVONO.Common.Fiscal.ModelosDocumentoFiscal ModeloDocumentoFiscal;
        protected DadosIdentificacao dadosIdentificacao;
        protected DadosCupomFiscal DadosCupom;

        protected ILogger Logger { get; private set; }
        protected CONFIG Config { get; private set; }
        protected CONFIGNFCE ConfigNFCe { get; private set; }
        protected PEDIDOS Pedido { get; private set; }
        protected ConsumerContext db;
        protected DadosDestinatarioViewModel DadosDestinatario { get; private set; }
        public decimal TotalAcrescimosPedido { get; private set; }
        public decimal TotalDescontosPedido { get; private set; }
        protected string ConnString { get; private set; }

        List<string> dadosnota = new List<string>();

        public GeradorBase(ILogger logger, string connString)
        {
            Logger = logger;
            ConnString = connString;
            // This constructor opens its own context from the connection string, while the other
            // reuses the given context. Both then call Inicializar.
            db = new ConsumerContext(ConnString);

            Inicializar();
        }

        public GeradorBase(ILogger logger, ConsumerContext context)
        {
            Logger = logger;
            db = context;

            Inicializar();
        }

        protected void Inicializar()
        {
            // Only the first row of each configuration table is used. A CONFIGNFCE row must exist:
            // if the table is empty, reading AMBIENTE below throws NullReferenceException.
            Config = db.CONFIG.FirstOrDefault();
            ConfigNFCe = db.CONFIGNFCE.FirstOrDefault();

            TipoAmbiente = (TiposAmbiente)ConfigNFCe.AMBIENTE;
            ModeloDocumentoFiscal = (CALVONO.Common.Fiscal.ModelosDocumentoFiscal)ConfigNFCe.MODELODOCUMENTOFISCAL;

            DadosCupom = new DadosCupomFiscal();

            srvProduto = new ProdutoService(Logger, db);
            srvTributo = new TributoService(Logger, db);

            srvNF = new NFService(Logger, db);
        }

        public virtual async Task<DadosCupomFiscal> GerarAsync(int codigoPedido, DadosIdentificacao dadosIdentificacao)
        {
            this.dadosIdentificacao = dadosIdentificacao;

            // Pedido is null when no order has this code, and the base DadosItem and
            // SelecionarItens then throw when they read it.
            Pedido = await db.PEDIDOS.Include("ITENSPEDIDO").Where(r => r.CODIGO == codigoPedido).FirstOrDefaultAsync();

            var resp = srvNF.SelecionarDadosDestinatarioNfce00(codigoPedido);
            // A failed recipient lookup is only logged. Generation goes on with DadosDestinatario
            // left at its earlier value, which is null on a fresh instance.
            if (resp.Success)
            {
                DadosDestinatario = resp.Model;
            }
            else
            {
                Logger?.WriteResponse(resp);
            }

            GerarAreasNFCe();
            DadosCupom.ConteudoTx2 = ConverterParaTexto();

            return DadosCupom;
        }

        protected void AdicionarItem(string item)
        {
            dadosnota.Add(item);
        }

        protected void AdicionarItem(string campo, string valor)
        {
            var area = FormatarItem(campo, valor);

            dadosnota.Add(area);
        }

        private void GerarAreasNFCe()
        {
            if (dadosIdentificacao == null)
            {
                throw new NullReferenceException("Dados de identificação não informados.");
            }

            // The layout is fixed: header, the "INCLUIR" marker, the note sections, a blank line,
            // the technical responsible data, another blank line, payment, and finally "SALVAR".
            // Each override appends its lines during its own step, so moving a call moves its
            // block in the output.
            CabecalhoArquivo();
            AdicionarItem("INCLUIR");

            #region Saida qrv1
            DadosNotaFiscal();

            DadosEmitente();

            GerarDadosDestinatario();

            DadosItem();

            DadosTotalizadores();

            DadosTransporte();

            DadosAdicionais();

            AdicionarItem("");

            DadosResponsavelTecnico();

            AdicionarItem("");
            #endregion

            DadosPagamento();

            AdicionarItem("SALVAR");

        }

        protected virtual void CabecalhoArquivo()
        {
        }

        protected virtual void DadosNotaFiscal()
        {
        }

        protected virtual void DadosEmitente()
        {
        }

        protected virtual void GerarDadosDestinatario()
        {
        }

        protected virtual void DadosItem()
        {
            // Overrides that need TotalDescontosPedido or TotalAcrescimosPedido must call this
            // base method. Additions are the delivery value plus the service total, but the
            // service total is added only when the tip item is off: delivery 5 and service 3 give
            // 8 with the tip item off and 5 with it on.
            TotalDescontosPedido = Pedido.TOTALDESCONTO.ToDecimal();
            TotalAcrescimosPedido = Pedido.VALORENTREGA;

            if (!ConfigNFCe.HABILITAITEMGORJETA.ToBoolean())
            {
                TotalAcrescimosPedido += Pedido.TOTALSERVICO.ToDecimal();
            }
        }

        protected virtual void DadosTotalizadores()
        {
        }

        protected virtual void DadosTransporte()
        {
        }

        protected virtual void DadosPagamento()
        {
        }

        protected virtual void DadosAdicionais()
        {
        }

        protected virtual void DadosResponsavelTecnico()
        {
        }

        protected string ConverterParaTexto()
        {
            StringBuilder str = new StringBuilder();
            foreach (string s in dadosnota)
                str.AppendLine(s);

            return str.ToString();
        }

        /// <summary>
        /// Keeps only numeric codes of 8, 12, 13 or 14 digits. Anything else gives "". Leading
        /// zeros are kept, so "0012345678901" stays as it is and counts as 13 digits.
        /// </summary>
        protected string ExtrairCodigoEAN(string codigoPersonalizado)
        {
            string codigoBarras = "";

            long result;
            // TryParse alone would accept a sign or surrounding spaces, so the digit check on the
            // trimmed text is what rejects a sign. Null or out-of-range input fails TryParse and
            // returns "" before Trim runs.
            if (long.TryParse(codigoPersonalizado, out result) && codigoPersonalizado.Trim().All(char.IsDigit))
            {
                string digitos = codigoPersonalizado.Trim();
                int length = digitos.Length;
                if (length == 8 || length >= 12 && length <= 14)
                {
                    codigoBarras = digitos;
                }
                else
                {
                    codigoBarras = "";
                }
            }

            return codigoBarras;
        }

        protected string RetornarInformacaoProduto(TiposAmbiente tipoAmbiente)
        {
            string informacao = "";

            // Any other ambient value keeps the initial empty string.
            switch (tipoAmbiente)
            {
                case TiposAmbiente.Producao:
                    informacao = string.Empty;
                    break;

                case TiposAmbiente.Homologacao:
                    informacao = "Teste | Teste";
                    break;
            }

            return informacao;
        }

        protected List<ITENSPEDIDO> SelecionarItens()
        {
            // The first ToList loads the items before the filter, so the ITEMPEDIDOFISCAL check
            // and the CODIGO ordering run in memory. Items without a fiscal record are left out.
            return Pedido.ITENSPEDIDO
                .Listar()
                .ToList()
                .Where(i => i.ITEMPEDIDOFISCAL != null)
                .OrderBy(r => r.CODIGO)
                .ToList();
        }

        protected SingleResponse<string> ObterFusoHorario(DateTime valor)
        {
            SingleResponse<String> resp;
            string timeZoneInfo = "";
            // Config.UF is read before the try, so a missing CONFIG row throws to the caller
            // instead of giving a failed response.
            string uf = Config.UF;

            try
            {
                // The configured zone is the default. When the automatic time zone setting is on,
                // it is replaced by one worked out from the given date and the UF. Any exception
                // becomes a failed response that carries the innermost exception message.
                timeZoneInfo = this.Config.FUSOHORARIO;

                if (ConfigNFCe.FUSOHORARIOAUTOMATICO.ToBoolean())
                {
                    timeZoneInfo = new CALVONO.Common.FusoHorarioHelper().ObterFuso(valor, uf);
                }

                resp = new SingleResponse<string>(true, "Fuso obtido com sucesso!") { Model = timeZoneInfo };
            }
            catch (Exception ex)
            {
                resp = new SingleResponse<string>(false, "Ocorreu um erro ao obter o fuso horário: " + ex.GetInnerMostExceptionMessage());
            }

            return resp;
        }

        protected virtual SingleResponse<NFeBlocoCEmitente> SelecionarDadosEmitente()
        {
            // This method is virtual, so a subclass can replace it; the base forwards the call to
            // NFService.
            return srvNF.SelecionarDadosEmitente();
        }
    }
}
