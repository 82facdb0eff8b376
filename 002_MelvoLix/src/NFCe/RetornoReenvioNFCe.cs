using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;

namespace MelvoLix.NFCe
{
    /// <summary>
    /// Parses the comma-separated reply of a resend as lot, key, status code and message.
    /// </summary>
    public class RetornoReenvioNFCe : RetornoBase
    {
        #region Propriedades

        /// <summary>
        /// Número do lote de Nota Fiscal enviado.
        /// </summary>
        public long? NumeroLote { get; set; }

        /// <summary>
        /// Chave da Nota Fiscal transmitida.
        /// </summary>
        public string Chave { get; set; }

        /// <summary>
        /// Protocolo de Autorização da Nota Fiscal.
        /// </summary>
        public string NumeroProtocolo { get; set; }

        /// <summary>
        /// Código da rejeição da Nota Fiscal enviada.
        /// </summary>
        public short? CodigoStatus { get; set; }

        #endregion

        #region Metodos

        protected override void TratarRetornoSucesso(string[] valores)
        {
            base.TratarRetornoSucesso(valores);

            // Success is set only below, when the status code is exactly 100; any other code, or
            // one that cannot be read as a number, leaves the result as a failure.
            Sucesso = false;

            // Fewer than four values marks the reply invalid and leaves the fields unset.
            if (valores.Length < 4)
            {
                Sucesso = false;
                TipoErro = "Tipo de retorno inválido";
                Mensagem = "Não possível tratar o retorno do método Reenviar (retorno original: " + MensagemOriginal + ").";
                return;
            }

            // Non-numeric lot or status text becomes null instead of throwing.
            NumeroLote = valores[0].ToInt64OrNull();
            Chave = valores[1];
            CodigoStatus = valores[2].ToInt16OrNull();
            Mensagem = valores[3];

            if (CodigoStatus == 100)
            {
                Sucesso = true;
            }
        }

        #endregion

    }
}
