/*
 * Fills parts of a fiscal emission content (ConteudoEmissao) and checks the finished result.
 * ObterCodigoBarras picks the value for an item's EAN fields. PreencherDadosSat attaches the SAT
 * block and, for two recognised environments, replaces the issuer CNPJ and IE in BlocoC with
 * manufacturer data, so BlocoC must already exist. ValidarConteudoGerado collects every pending
 * problem into one failed response instead of stopping at the first.
 */
using CALVONO.Common;
using CALVONO.Common.Fiscal;
using System.Collections.Generic;
using System.Linq;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Data.Context;
using MelvoLix;
using MelvoLix.NFe;
using MelvoLix.Commom;
using TS.Componente.Fiscal;
using Consumer.Services.Repositories;
using CALVONO.Common.Extensions;
using Consumer.Services.Financeiro;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.CommonObjects;
using System.Data.Entity;
using Consumer.Utils.Extensions.Responses;


namespace Consumer.Services.Fiscal
{
    public partial class ConteudoService : ServiceContext
    {
        /// <summary>
        /// Only barcodes of length 8, 12, 13 or 14 pass through unchanged. Any other length gives
        /// "SEM GTIN" when VerificarNFeNFCe holds for the model, and an empty string otherwise.
        /// Example: a 10-character code on NFC-e returns "SEM GTIN", and a 13-character code
        /// returns itself.
        /// </summary>
        public string ObterCodigoBarras(ModelosDocumentoFiscal modelo, string codBarra)
        {
            string codigoBarras = null;

            if (!string.IsNullOrEmpty(codigoBarras)) return codigoBarras;

            // A null codBarra makes the length null, which matches no case and falls to default.
            switch (codBarra?.Length)
            {
                case 8:
                case 12:
                case 13:
                case 14:
                    codigoBarras = codBarra.ToString();
                    break;
                default:
                    codigoBarras = null;
                    break;
            }
            if (codigoBarras == null)
            {
                codigoBarras = (modelo.VerificarNFeNFCe()) ? "SEM GTIN" : "";

            }
            return codigoBarras;
        }

        private void PreencherDadosSat(ConteudoEmissao conteudo, IEnvioParam param)
        {
            // These configuration values and the fixed CNPJ stay in place unless a known
            // manufacturer below replaces them.
            ConteudoEmissaoSat Sat = new ConteudoEmissaoSat
            {
                A03_versaoDadosEnt = configNfce.VERSAOSAT1.VERSAO,
                B11_CNPJ = "00000000000000",
                B12_signAC = configNfce.ASSINATURAAPLICATIVO
            };

            TiposAmbienteTecnoSpeed? tipoAmbienteTecnoSpeed = null;

            // Only the NFC-e send and resend parameter types carry an environment, so any other
            // IEnvioParam leaves it null and keeps the defaults.
            switch (param)
            {
                case NFCe.EnvioParametroNFCe envioParam:
                    tipoAmbienteTecnoSpeed = envioParam.AmbienteTecnoSpeed;
                    break;
                case NFCe.ReenvioParametroNFCe reenvioParam:
                    tipoAmbienteTecnoSpeed = reenvioParam.AmbienteTecnoSpeed;
                    break;
            }

            if (tipoAmbienteTecnoSpeed != null)
            {
                NFCe.Geradores.DadosFabricanteSat dadosFabricante = null;

                switch (tipoAmbienteTecnoSpeed)
                {
                    case TiposAmbienteTecnoSpeed.Controlware:
                        dadosFabricante = NFCe.Geradores.FabricantesSat.ControlID;
                        break;

                    case TiposAmbienteTecnoSpeed.Tanca:
                        dadosFabricante = NFCe.Geradores.FabricantesSat.Tanca;
                        break;
                }

                // Environments other than Controlware and Tanca leave dadosFabricante null, so the
                // SAT defaults and BlocoC stay unchanged.
                if (dadosFabricante != null)
                {
                    Sat.B11_CNPJ = dadosFabricante.CnpjSoftwareHouse;
                    Sat.B12_signAC = dadosFabricante.SignAc;

                    conteudo.BlocoC.CNPJ_C02 = dadosFabricante.Cnpj;
                    conteudo.BlocoC.IE_C17 = dadosFabricante.Ie;
                }
            }

            conteudo.Sat = Sat;
        }

        /// <summary>
        /// Every item lacking both CST and CSOSN is reported, and NCM is required only for
        /// NF-e/NFC-e models. Success is an empty ExecutionResponse, and failure lists all messages
        /// in ErrorMessages.
        /// </summary>
        public ExecutionResponse ValidarConteudoGerado(ConteudoEmissao conteudo)
        {
            List<string> pendencias = new List<string>();
            string msg;

            foreach (var item in conteudo.ListaItens)
            {
                msg = "Produto " + item.xProd_I04 + ": verificar '{0}'.";

                if (string.IsNullOrEmpty(item.CST_N12) && string.IsNullOrEmpty(item.CSOSN_N12a))
                {
                    pendencias.Add(string.Format(msg, "situação tributária do ICMS"));
                }

                if (conteudo.ModeloFiscal.VerificarNFeNFCe() && string.IsNullOrEmpty(item.NCM_I05))
                {
                    pendencias.Add(string.Format(msg, "NCM"));
                }
            }

            // Payments must equal the note value less ST and FCP-ST, compared exactly. Example:
            // vNF 110, vST 8 and vFCPST 2 require payments totalling exactly 100.00.
            if (conteudo.CodNFTipo == 1)
            {
                decimal vPagtos = conteudo.ListaPagamentos.Sum(r => r.vPag_YA03);
                decimal vNota = conteudo.vNF_W16 - (conteudo.vST_W06 + conteudo.vFCPST_W06a);

                if (vPagtos != vNota)
                {
                    pendencias.Add("A soma de pagamentos (" + vPagtos.ToString("n2") + ") difere do valor da nota (" + vNota.ToString("n2") + ").");
                }
            }

            // A missing recipient is rejected only for model 55, while a present one always needs
            // a document type.
            if (conteudo.BlocoE == null)
            {
                if (conteudo.mod_B06 == 55)
                {
                    pendencias.Add("NF-e necessita de destinatário.");
                }
            }
            else
            {
                if (conteudo.BlocoE.TipoDocumentoDestinatario == TiposDocumentoDestinatario.Nenhum)
                {
                    pendencias.Add("Tipo de documento do destinatário inválido. Verifique o cadastro do cliente.");
                }

                if (conteudo.mod_B06 == 55 && string.IsNullOrEmpty(conteudo.BlocoE.xNome_E04))
                {
                    pendencias.Add("NF-e necessita do nome do destinatário.");
                }
            }

            if (pendencias.Count == 0)
            {
                return new ExecutionResponse();
            }
            else
            {
                return new ExecutionResponse(false, "Existem validações para o conteúdo gerado. Por favor, verifique as pendências e repita a operação.") { ErrorMessages = pendencias };
            }
        }
    }
}
