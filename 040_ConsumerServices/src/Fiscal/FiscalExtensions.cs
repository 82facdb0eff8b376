using Consumer.CommonObjects.Responses;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using System;
using System.Linq;

namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Métodos de Extensão Fiscal
    /// </summary>
    public static class FiscalExtensions
    {
        /// <summary>
        /// Verifica se é cartão
        /// </summary>
        /// <param name="codigoFiscal">Código Fiscal</param>
        /// <returns></returns>
        public static bool VerificarMeioPagamentoCartao(this int codigoFiscal)
        {
            bool eCartao = false;

            // Only credit and debit count as card here. Brand codes such as visa or mastercard are
            // not included; VerificarMeioPagamentoAceitaGrupoCartao covers them.
            if (codigoFiscal.In((int)MeiosPgtoFiscal.cartaoCredito, (int)MeiosPgtoFiscal.cartaoDebito))
            {
                eCartao = true;
            }

            return eCartao;
        }

        /// <summary>
        /// Verifica se é cartão
        /// </summary>
        /// <param name="codigoFiscal">Código Fiscal</param>
        /// <returns></returns>
        public static bool VerificarMeioPagamentoCartao(this short codigoFiscal)
        {
            // The short overload widens to int and delegates, so both overloads always give the
            // same answer.
            return VerificarMeioPagamentoCartao((int)codigoFiscal);
        }

        /// <summary>
        /// Verifica se o tipo de pagamento é suportado no SAT
        /// </summary>
        /// <param name="codigoFiscal">Código Fiscal</param>
        /// <returns></returns>
        public static bool VerificarMeioSuportadoSat(this int codigoFiscal)
        {
            // This is a deny list, so any code not listed, including an unknown one, counts as
            // supported.
            bool suportado = true;

            int[] tiposSemSuporte =
            {
                (int)MeiosPgtoFiscal.semPagamento,
                (int)MeiosPgtoFiscal.vale,
                (int)MeiosPgtoFiscal.cartaoLoja,
                (int)MeiosPgtoFiscal.outrosMeiosPgto
            };

            if (codigoFiscal.In(tiposSemSuporte))
            {
                suportado = false;
            }

            return suportado;
        }

        /// <summary>
        /// Verifica se o tipo de pagamento é suportado no SAT
        /// </summary>
        /// <param name="codigoFiscal">Código Fiscal</param>
        /// <returns></returns>
        public static bool VerificarMeioSuportadoSat(this short codigoFiscal)
        {
            return VerificarMeioSuportadoSat((int)codigoFiscal);
        }

        /// <summary>
        /// Verifica se o modelo fiscal equivale a NFe
        /// </summary>
        /// <param name="modeloDocFiscal">Modelo Fiscal</param>
        /// <returns></returns>
        public static bool VerificarNFe(this short modeloDocFiscal)
        {
            bool eNFe = false;

            // Only the NF-e model matches. NFC-e does not, unlike VerificarNFeNFCe.
            if (modeloDocFiscal.In((short)ModelosDocumentoFiscal.NotaFiscalEletronica))
            {
                eNFe = true;
            }

            return eNFe;
        }

        /// <summary>
        /// Verifica se o modelo fiscal equivale a NFe
        /// </summary>
        /// <param name="modeloDocFiscal">Modelo Fiscal</param>
        /// <returns></returns>
        public static bool VerificarNFe(this ModelosDocumentoFiscal modeloDocFiscal)
        {
            return VerificarNFe((short)modeloDocFiscal);
        }

        /// <summary>
        /// Verifica se o modelo fiscal equivale a NFce
        /// </summary>
        /// <param name="modeloDocFiscal">Modelo Fiscal</param>
        /// <returns></returns>
        public static bool VerificarNFeNFCe(this short modeloDocFiscal)
        {
            bool eNFeNFCe = false;

            if (modeloDocFiscal.In((short)ModelosDocumentoFiscal.NotaFiscalEletronicaConsumidor,
                (short)ModelosDocumentoFiscal.NotaFiscalEletronica))
            {
                eNFeNFCe = true;
            }

            return eNFeNFCe;
        }

        /// <summary>
        /// Verifica se o modelo fiscal equivale a NFce
        /// </summary>
        /// <param name="modeloDocFiscal">Modelo Fiscal</param>
        /// <returns></returns>
        public static bool VerificarNFeNFCe(this ModelosDocumentoFiscal modeloDocFiscal)
        {
            return VerificarNFeNFCe((short)modeloDocFiscal);
        }


        /// <summary>
        /// Verifica se o modelo fiscal equivale a SAT
        /// </summary>
        /// <param name="modeloDocFiscal">Modelo Fiscal</param>
        /// <returns></returns>
        public static bool VerificarSat(this short modeloDocFiscal)
        {
            bool eSat = false;

            // The cancellation model also counts as SAT, so checks on SAT apply to both emission
            // and cancellation.
            if (modeloDocFiscal.In((short)ModelosDocumentoFiscal.CFeSat,(short)ModelosDocumentoFiscal.CFeSatCancelamento))
            {
                eSat = true;
            }

            return eSat;
        }

        /// <summary>
        /// Verifica se o modelo fiscal equivale a SAT
        /// </summary>
        /// <param name="modeloDocFiscal">Modelo Fiscal</param>
        /// <returns></returns>
        public static bool VerificarSat(this ModelosDocumentoFiscal modeloDocFiscal)
        {
            return VerificarSat((short)modeloDocFiscal);
        }

        /// <summary>
        /// Verifica se o modelo fiscal equivale a SAT
        /// </summary>
        /// <param name="modeloDocFiscal">Modelo Fiscal</param>
        /// <returns></returns>
        public static bool VerificarSat(this ModelosDocumentoFiscal? modeloDocFiscal)
        {
            bool eSat = false;

            // A null model is not SAT and returns false instead of throwing.
            if (modeloDocFiscal != null)
            {
                eSat = VerificarSat((short)modeloDocFiscal.Value);
            }

            return eSat;
        }


        /// <summary>
        /// Verifica se o pagamento possui número de autorização
        /// </summary>
        /// <param name="codigoFiscal">Código Fiscal</param>
        /// <returns></returns>
        public static bool VerificarMeioPagamentoComNumeroAutorizacao(this int codigoFiscal)
        {
            bool possuiAutorizacao = false;

            // These codes carry an authorization number. The set includes brand codes and the
            // integration method, but not pix, which is only in VerificarMeioPagamentoCartaoPix.
            if (codigoFiscal.In((int)MeiosPgtoFiscal.cartaoCredito, (int)MeiosPgtoFiscal.cartaoDebito
            ,(int)MeiosPgtoFiscal.mastercard, (int)MeiosPgtoFiscal.credicard
            ,(int)MeiosPgtoFiscal.metodoPagtoIntegracao))
            {
                possuiAutorizacao = true;
            }

            return possuiAutorizacao;
        }

        /// <summary>
        /// Verifica se o pagamento possui número de autorização
        /// </summary>
        /// <param name="codigoFiscal">Código Fiscal</param>
        /// <returns></returns>
        public static bool VerificarMeioPagamentoComNumeroAutorizacao(this short codigoFiscal)
        {
            return VerificarMeioPagamentoComNumeroAutorizacao((int)codigoFiscal);
        }

        /// <summary>
        /// Verifica se o código fiscal corresponde ao meio de pagamento cartão ou pix
        /// </summary>
        /// <param name="codigoFiscal">Código Fiscal</param>
        /// <returns></returns>
        public static bool VerificarMeioPagamentoCartaoPix(this int codigoFiscal)
        {
            bool possuiAutorizacao = false;

            if (codigoFiscal.In((int)MeiosPgtoFiscal.cartaoCredito, (int)MeiosPgtoFiscal.cartaoDebito, (int)MeiosPgtoFiscal.pix))
            {
                possuiAutorizacao = true;
            }

            return possuiAutorizacao;
        }

        /// <summary>
        /// Verifica se o código fiscal corresponde ao meio de pagamento cartão ou pix
        /// </summary>
        /// <param name="codigoFiscal">Código Fiscal</param>
        /// <returns></returns>
        public static bool VerificarMeioPagamentoCartaoPix(this short codigoFiscal)
        {
            return VerificarMeioPagamentoCartaoPix((int)codigoFiscal);
        }

        /// <summary>
        ///  Verifica se o código fiscal corresponde aos meios de pagamentos de cartão
        /// </summary>
        /// <param name="codigoFiscal">Código fiscal.</param>
        /// <returns></returns>
        public static bool VerificarMeioPagamentoAceitaGrupoCartao(this int codigoFiscal)
        {
            bool aceitaCartao = false;
            // This is the widest card group. It includes the store card, which
            // VerificarMeioSuportadoSat treats as unsupported.
            var meiosPgtos = new int[] {
                (int)MeiosPgtoFiscal.cartaoCredito,
                (int)MeiosPgtoFiscal.cartaoDebito,
                (int)MeiosPgtoFiscal.credicard,
                (int)MeiosPgtoFiscal.mastercard,
                (int)MeiosPgtoFiscal.visa,
                (int)MeiosPgtoFiscal.redeCompra,
                (int)MeiosPgtoFiscal.metodoPagtoIntegracao,
                (int)MeiosPgtoFiscal.cartaoLoja
            };

            if (meiosPgtos.Contains(codigoFiscal))
            {
                aceitaCartao = true;
            }

            return aceitaCartao;
        }

        /// <summary>
        ///  Verifica se o código fiscal corresponde aos meios de pagamentos de cartão
        /// </summary>
        /// <param name="codigoFiscal">Código fiscal.</param>
        /// <returns></returns>
        public static bool VerificarMeioPagamentoAceitaGrupoCartao(this short codigoFiscal)
        {
            return VerificarMeioPagamentoAceitaGrupoCartao((int)codigoFiscal);
        }
    }
}
