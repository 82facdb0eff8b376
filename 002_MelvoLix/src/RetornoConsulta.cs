/*
 * Query reply that pairs each comma-separated field name from the description with the value at
 * the same position, collecting the pairs in CamposValores.
 */
using System;
using System.Collections.Generic;

namespace MelvoLix
{
    public class RetornoConsulta : RetornoBase
    {
        public List<KeyValuePair<String, String>> CamposValores { get; set; }

        public RetornoConsulta()
        {
            CamposValores = new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        /// Reached only with a non-empty description. Field names are trimmed but values are not. A
        /// count mismatch fails without adding any pair. For example, "a, b" with values x and y
        /// gives (a,x) and (b,y). Pairs accumulate if this runs again on the same object.
        /// </summary>
        protected override void TratarRetornoSucesso(string[] valores, string descricaoValoresRetorno = null)
        {
            Sucesso = false;

            string _separador = ",";

            string[] campos = descricaoValoresRetorno.Split(new string[]{_separador}, StringSplitOptions.None);

            if (valores.Length != campos.Length)
            {
                Sucesso = false;
                TipoErro = "Tipo de retorno inválido";
                Mensagem = String.Format("Não possível tratar o retorno do método Consultar ({0}).", MensagemOriginal);
            }
            else
            {
                for (int i = 0; i < campos.Length; i++)
                {
                    KeyValuePair<string, string> valor = new KeyValuePair<string, string>(campos[i].Trim(), valores[i]);

                    CamposValores.Add(valor);
                }

                Sucesso = true;
            }
        }
    }
}
