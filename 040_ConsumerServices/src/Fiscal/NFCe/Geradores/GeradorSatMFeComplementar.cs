/*
 * Builds the text payloads for three MFe payment-integration requests: sending a payment, checking
 * the validator status and returning the fiscal response. Each method appends key/value items
 * through FormatarItem, inherited from Gerador, starting with formato=tx2, and each sets its own
 * Interface name. All three get the CNPJ from ObterCnpj, so the same environment rule applies to
 * every request. The status and fiscal-response payloads both take IdFila from
 * solicPgto.IDPAGAMENTO, so they point at the same queued payment.
 */
using System;

using System.Text;

using CALVONO.Consumer.Data.Entities;
using CALVONO.Common;
using CALVONO.Common.Extensions;

using MelvoLix.Commom;

namespace Consumer.Services.Fiscal.NFCe.Geradores
{
	public class GeradorSatMFeComplementar : Gerador
	{
        /// <summary>
        /// Starts from config.CNPJ passed through SelecionarDigitosNumericos, then replaces it with
        /// a fixed CNPJ when AMBIENTE is 2 or 0.
        /// </summary>
        private string ObterCnpj(CONFIGNFCE configNfce, CONFIG config)
		{
            string cnpj = config.CNPJ.SelecionarDigitosNumericos();

            if (configNfce.AMBIENTE.In(new short[] { 2, 0 }))
			{
                cnpj = "08723218000186";
			}

            return cnpj;
        }

        public string GerarDadosEnvioPagamento(CONFIG config, CONFIGNFCE configNfce, SOLICPAGAMENTOFISCAL solicPgto,
                                               PEDIDOS pedido, POS pos, CREDENCIADORACARTAO credenciadora)
		{
            string cnpj = this.ObterCnpj(configNfce, config);
            // For example, an order with CODIGO 123 gives "Pedido:123".
            string origemPagemento = $"Pedido:{pedido.CODIGO}";
            
            string serialPos = pos.NUMEROSERIE;
            // Under AMBIENTE 2 or 0, pos.NUMEROSERIE is ignored and the serial is read from the
            // "SerialPOS" key of solicPgto.OBSERVACAO.
            if (configNfce.AMBIENTE.In(new short[] { 2, 0 }))
			{
                serialPos = new ChaveValor(solicPgto.OBSERVACAO).ObterValor("SerialPOS");

                if (serialPos == null)
                {
                    // The fallback is a number from 1000 to 9998, since the upper bound is
                    // exclusive. Each call draws a new one, so repeated sends for the same request
                    // can carry different serials.
                    serialPos = new Random().Next(1000, 9999).ToString();
                }
            }

            StringBuilder mfe = new StringBuilder();

            mfe.Append(FormatarItem("formato", "tx2"));
            mfe.Append(FormatarItem("Interface", "EnviarPagamento"));
            mfe.Append(FormatarItem("NumeroDocumento", solicPgto.CODIGO));
            mfe.Append(FormatarItem("ChaveAcessoValidador", configNfce.CHAVEACESSOVALIDADOR));
            mfe.Append(FormatarItem("ChaveRequisicao", credenciadora.CHAVEREQUISICAO));
            mfe.Append(FormatarItem("Estabelecimento", credenciadora.CODIGOESTABELECIMENTO));
            mfe.Append(FormatarItem("SerialPOS", serialPos));
            mfe.Append(FormatarItem("CNPJ", cnpj));
            // Both amounts are formatted with two decimal places.
            mfe.Append(FormatarItem("IcmsBase", solicPgto.VALORICMS.ConverterComCasasDecimais(2, false)));
            mfe.Append(FormatarItem("ValorTotalVenda", solicPgto.VALOR.ConverterComCasasDecimais(2, false)));
            // These flags are fixed: multiple payments and anti-fraud control are switched off,
            // the currency is BRL, and no NFC-e coupon is requested.
            mfe.Append(FormatarItem("HabilitarMultiplosPagamentos", "false"));
            mfe.Append(FormatarItem("HabilitarControleAntiFraude", "false"));
            mfe.Append(FormatarItem("CodigoMoeda", "BRL"));
            mfe.Append(FormatarItem("EmitirCupomNFCE", "false"));
            mfe.Append(FormatarItem("OrigemPagamento", origemPagemento));

            return mfe.ToString();
        }

        public string GerarDadosVerificacaoStatusValidador(CONFIG config, CONFIGNFCE configNfce, SOLICPAGAMENTOFISCAL solicPgto)
		{
            string cnpj = this.ObterCnpj(configNfce, config);

            StringBuilder mfe = new StringBuilder();

            mfe.Append(FormatarItem("formato", "tx2"));
            mfe.Append(FormatarItem("NumeroDocumento", solicPgto.CODIGO));
            mfe.Append(FormatarItem("Interface", "VerificarStatusValidador"));
            mfe.Append(FormatarItem("ChaveAcessoValidador", configNfce.CHAVEACESSOVALIDADOR));
            // This is the same IDPAGAMENTO that GerarDadosRespostaFiscal sends as IdFila.
            mfe.Append(FormatarItem("IdFila", solicPgto.IDPAGAMENTO));
            mfe.Append(FormatarItem("CNPJ", cnpj));

            return mfe.ToString();
        }

        public string GerarDadosRespostaFiscal(CONFIG config, CONFIGNFCE configNfce, SOLICPAGAMENTOFISCAL solicPgto,
                                               NFCE nfce, CREDENCIADORACARTAO credenciadora, PAGAMENTOS pagamento, string impressao)
		{
            string cnpj = this.ObterCnpj(configNfce, config);
            // Fields filled by MFe take priority. An empty or null BANDEIRAMFE falls back to the
            // text of OPERADORACARTAO, and an empty ADQUIRENTEMFE falls back to the accrediting
            // company's NOME.
            string bandeira = !string.IsNullOrEmpty(pagamento.BANDEIRAMFE) ? pagamento.BANDEIRAMFE : pagamento.OPERADORACARTAO.ToString();
            string adquirente = !string.IsNullOrEmpty(pagamento.ADQUIRENTEMFE) ? pagamento.ADQUIRENTEMFE : credenciadora.NOME;

            StringBuilder mfe = new StringBuilder();

            mfe.Append(FormatarItem("formato", "tx2"));
            // Unlike the other two payloads, NumeroDocumento here is the NFC-e number rather than
            // the payment request CODIGO.
            mfe.Append(FormatarItem("NumeroDocumento", nfce.NUMERO));
            mfe.Append(FormatarItem("Interface", "RespostaFiscal"));
            mfe.Append(FormatarItem("ChaveAcessoValidador", configNfce.CHAVEACESSOVALIDADOR));
            mfe.Append(FormatarItem("IdFila", solicPgto.IDPAGAMENTO));
            mfe.Append(FormatarItem("ChaveAcesso", nfce.CHAVEACESSO));
            mfe.Append(FormatarItem("NSU", pagamento.NSUTRANSACAO));
            mfe.Append(FormatarItem("NumeroAprovacao", pagamento.NUMEROAUTORIZACAOCARTAO));
            mfe.Append(FormatarItem("Bandeira", bandeira));
            mfe.Append(FormatarItem("Adquirente", adquirente));
            mfe.Append(FormatarItem("CNPJ", cnpj));
            // The print text is appended exactly as the caller supplies it.
            mfe.Append(FormatarItem("ImpressaoFiscal", impressao));

            return mfe.ToString();
        }
    }
}
