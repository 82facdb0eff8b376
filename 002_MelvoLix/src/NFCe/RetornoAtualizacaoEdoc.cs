/*
 * Interprets NeverStop replies that have already been split into values by RetornoBase.
 * Configuration updates succeed only when the first value is "OK", with the message taken from the
 * second. Status queries need exactly one value, the status.
 */
using CALVONO.Common.Extensions;

namespace MelvoLix.NFCe
{
    public class RetornoAtualicacaoConfigNFCe : RetornoBase
    {
        protected override void TratarRetornoSucesso(string[] valores)
        {
            base.TratarRetornoSucesso(valores);

            // This resets whatever the base set, so only an "OK" first value marks success.
            Sucesso = false;

            // With fewer than two values there is no message to read, so the reply is reported as
            // invalid.
            if (valores.Length < 2)
            {
                Sucesso = false;
                TipoErro = "Tipo de retorno inválido";
                Mensagem = "Não possível tratar o retorno do método Reenviar (retorno original: " + MensagemOriginal + ").";
                return;
            }

            Mensagem = valores[1];

            if (valores[0] == "OK")
            {
                Sucesso = true;
            }
        }
    }

    public class RetornoConsultaStatusNota : RetornoBase
    {
        public string Status { get; set; }

        public RetornoConsultaStatusNota(string mensagem) : base(mensagem)
        {

        }

        protected override void TratarRetornoSucesso(string[] valores)
        {
            base.TratarRetornoSucesso(valores);

            // Any count other than one, including zero, is treated as an invalid reply.
            if (valores.Length != 1)
            {
                Sucesso = false;

                TipoErro = "Tipo de retorno inválido";
                Mensagem = "Não possível tratar o retorno do método Consultar (" + MensagemOriginal + ").";
                return;
            }

            Status = valores[0];
            Sucesso = true;
        }
    }

    /// <summary>
    /// Holds the fields of a note submission reply, including situation, access key, status code
    /// and message, and protocol number.
    /// </summary>
    public class RetornoEnvioNota : IRetorno
    {
        public string MensagemOriginal { get; set; }
        public string Situacao { get; set; }
        public int CodigoAleatorioProtocolo { get; set; }
        public string ChaveAcesso { get; set; }
        public short CodigoStatus { get; set; }
        public string MensagemStatus { get; set; }
        public string NumeroProtocolo { get; set; }
    }
}
