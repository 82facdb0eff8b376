/*
 * Result types for the NFSe operations. Each overrides TratarRetornoSucesso to map the positional
 * fields of a successful reply onto named properties. Every override first calls the base handler,
 * then resets Sucesso to false. It sets Sucesso to true only when the field count is one this
 * operation accepts. Otherwise it fills TipoErro and Mensagem with a fixed error text. ServicoNFSe
 * hands the raw reply to the inherited TratarRetorno.
 */
using System;
using System.IO;
using CALVONO.Common;

namespace MelvoLix.NFSe
{
    public class RetornoCancelamento : RetornoBase
    {
        public Int32 Handle { get; set; }
        public Int32 NumeroNFSe { get; set; }
        public String ProtocoloCancelamento { get; set; }

        protected override void TratarRetornoSucesso(String[] valores)
        {
            base.TratarRetornoSucesso(valores);

            // Reset after the base call, so that the outcome depends only on the count check
            // below.
            Sucesso = false;

            // Replies with more than four fields are accepted, and fields after the fourth are
            // ignored. The order is handle, NFSe number, protocol, message.
            if (valores.Length < 4)
            {
                Sucesso = false;
                TipoErro = "Tipo de retorno inválido";
                Mensagem = "Não possível tratar o retorno do método Cancelar.";
            }
            else
            {
                // Convert.ToInt32 throws on non-numeric text and returns 0 for null. CancelarAsync
                // parses inside its try, so a throw there becomes a failed RetornoCancelamento.
                Handle = Convert.ToInt32(valores[0]);
                NumeroNFSe = Convert.ToInt32(valores[1]);
                ProtocoloCancelamento = valores[2];
                Mensagem = valores[3];

                Sucesso = true;
            }
        }
    }

    public class RetornoEnvio : RetornoBase
    {
        /// <summary>
        /// Nullable so that they can hold the results of the OrNull conversions below.
        /// </summary>
        public Int32? Handle { get; set; }
        public Int64? NumeroLote { get; set; }
        public Int32? NumeroNFSe { get; set; }

        protected override void TratarRetornoSucesso(String[] valores)
        {
            base.TratarRetornoSucesso(valores);

            Sucesso = false;

            if (valores.Length < 4)
            {
                Sucesso = false;
                TipoErro = "Tipo de retorno inválido";
                Mensagem = "Não possível tratar o retorno do método Enviar.";
            }
            else
            {
                Handle = valores[0].ToInt32OrNull();
                NumeroLote = valores[1].ToInt64OrNull();
                NumeroNFSe = valores[2].ToInt32OrNull();
                Mensagem = valores[3];

                Sucesso = true;
            }
        }
    }

    public class RetornoImpressao : RetornoBase
    {
        public String UrlArquivo { get; set; }
        public Stream StreamArquivo { get; set; }

        protected override void TratarRetornoSucesso(String[] valores)
        {
            base.TratarRetornoSucesso(valores);

            Sucesso = false;

            // Accepts exactly one or four fields. With one field, that field is taken as the file
            // URL. With four, UrlArquivo stays null while Sucesso still becomes true.
            if (valores.Length != 1 && valores.Length != 4)
            {
                Sucesso = false;
                TipoErro = "Tipo de retorno inválido";
                Mensagem = "Não possível tratar o retorno do método Imprimir.";
            }
            else
            {
                if (valores.Length == 1)
                    UrlArquivo = valores[0];

                Sucesso = true;
            }
        }

        /// <summary>
        /// ImprimirAsync calls this instead of TratarRetorno when it asks for UrlDownloadPdf. It
        /// stores the stream as given and reports success without reading the stream.
        /// </summary>
        public Boolean TratarRetornoBinario(Stream stream)
        {
            StreamArquivo = stream;

            Sucesso = true;
            return Sucesso;
        }
    }

    public class RetornoDescarte : RetornoBase
    {
        protected override void TratarRetornoSucesso(String[] valores)
        {
            base.TratarRetornoSucesso(valores);

            Sucesso = false;

            // Accepts two or four fields and uses only the first two: the first goes to
            // InfoComplementar and the second to Mensagem.
            if (valores.Length != 2 && valores.Length != 4)
            {
                Sucesso = false;
                TipoErro = "Tipo de retorno inválido";
                Mensagem = "Não possível tratar o retorno do método Descartar.";
            }
            else 
            {
                InfoComplementar = valores[0];
                Mensagem = valores[1];

                Sucesso = true;
            }
        }
    }
    /// <summary>
    /// Reads the same field order as RetornoEnvio (handle, lot, NFSe number, message), but into
    /// non-nullable properties.
    /// </summary>
    public class RetornoResolucao : RetornoBase
    {
        public Int32 Handle { get; set; }
        public Int64 NumeroLote { get; set; }
        public Int32 NumeroNFSe { get; set; }

        protected override void TratarRetornoSucesso(String[] valores)
        {
            base.TratarRetornoSucesso(valores);

            Sucesso = false;

            if (valores.Length < 4)
            {
                Sucesso = false;
                TipoErro = "Tipo de retorno inválido";
                Mensagem = "Não possível tratar o retorno do método Resolver.";
            }
            else
            {
                Handle = valores[0].ToInt32();
                NumeroLote = valores[1].ToInt64();
                NumeroNFSe = valores[2].ToInt32();
                Mensagem = valores[3];

                Sucesso = true;
            }
        }
    }
}
