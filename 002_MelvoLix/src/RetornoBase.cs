/*
 * Parses a delimited reply text into success flag, error type and message, with subclasses reading
 * the values. TratarRetorno picks the first candidate separator found in the text and splits on
 * it. A reply starting with EXCEPTION goes to TratarRetornoErro, and anything else goes to one of
 * two virtual TratarRetornoSucesso hooks, chosen by whether a field description was given. Any
 * exception raised while parsing is caught and turned into a failure result.
 */
using System;
using System.Linq;
using CALVONO.Common.Extensions;

namespace MelvoLix
{
    public abstract class RetornoBase
    {
        public Boolean Sucesso { get; set; }
        public String TipoErro { get; set; }
        public String Mensagem { get; set; }
        public String InfoComplementar { get; set; }
        public String MensagemOriginal { get; set; }

        public RetornoBase()
        {
        }

        public RetornoBase(String mensagem)
            : this()
        {
            // Parses right away with the full separator list and no description, so only the
            // one-argument hook is reached.
            TratarRetorno(mensagem);
        }

        public bool TratarRetorno(String retorno, String descricaoValoresRetorno = null, 
            SeparadoresResultado? iniciarPor = null)
        {
            String separador = null;

            // Stored before parsing so subclasses can quote the raw text in messages, even when
            // parsing fails.
            MensagemOriginal = retorno;

            string[] opcoesSeparador;
            
            if (iniciarPor == null)
            {
                opcoesSeparador = SeparadoresResultadoExtension.ListarSeparadores();
            }
            else
            {
                opcoesSeparador = SeparadoresResultadoExtension.ListarSeparadores((SeparadoresResultado) iniciarPor);
            }

            try
            {
                // If no candidate occurs in the text, the loop ends with the last candidate still
                // selected, and the split yields a single element holding the whole text.
                for (int i = 0; i < opcoesSeparador.Length; i++)
                {
                    separador = opcoesSeparador[i];

                    if (retorno.Contains(separador))
                    {
                        break;
                    }
                }

                String[] valores = retorno.Split(new String[]{separador}, StringSplitOptions.None);

                if (valores.Length == 0)
                {
                    Sucesso = false;
                    TipoErro = "Tipo de retorno inválido";
                    Mensagem = "Não possível realizar o tratamento do retorno.";
                }
                else
                {
                    // An error reply needs at least three parts: the second becomes TipoErro and
                    // the third Mensagem. With fewer parts, the index error is caught below.
                    if (valores[0] == "EXCEPTION")
                    {
                        TratarRetornoErro(valores);
                    }
                    else
                    {
                        // The base versions of both hooks do nothing, so Sucesso keeps its
                        // previous value, which is false on a new object.
                        if (String.IsNullOrEmpty(descricaoValoresRetorno))
                        {
                            TratarRetornoSucesso(valores);
                        }
                        else
                        {
                            TratarRetornoSucesso(valores, descricaoValoresRetorno);
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                Sucesso = false;
                TipoErro = "Conteúdo de retorno inválido";
                Mensagem = erro.GetInnerMostExceptionMessage();
            }

            return Sucesso;
        }

        protected virtual void TratarRetornoSucesso(String[] valores)
        {
        }

        protected virtual void TratarRetornoSucesso(string[] valores, string descricaoValoresRetorno = null)
        {
            
        }

        private void TratarRetornoErro(String[] valores)
        {
            Sucesso = false;
            TipoErro = valores[1];
            Mensagem = valores[2];
        }
    }
}
