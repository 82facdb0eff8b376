/*
 * Holds a fixed list of 19 pairs that map field codes to Portuguese labels, and finds the first
 * pair whose code occurs anywhere in a given text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelvoLix
{
    public class TratamentoRetornoValidacoesNF
    {
        /// <summary>
        /// A new list is built on each call, so a caller changing the returned list never affects
        /// later lookups.
        /// </summary>
        public List<KeyValuePair<string, string>> ListaTratamentoValidacoes(){
            var lista = new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>("xLgr_E06","Endereço do Destinatário"),
                new KeyValuePair<string, string>("nro_E07","Número Endereço do Destinatário"),
                new KeyValuePair<string, string>("xCpl_E08","Complemente Endereço do Destinatário"),
                new KeyValuePair<string, string>("xBairro_E09","Bairro Endereço do Destinatário"),
                new KeyValuePair<string, string>("cMun_E10","Código do Município IBGE Endereço do Destinatário"),
                new KeyValuePair<string, string>("xMun_E11","Nome do Município do Destinatário"),
                new KeyValuePair<string, string>("UF_E12","UF do Destinatário"),
                new KeyValuePair<string, string>("CEP_E13","CEP do Destinatário"),
                new KeyValuePair<string, string>("fone_E16","Telefone do Destinatário"),
                new KeyValuePair<string, string>("xLgr_C06","Endereço do Emitente"),
                new KeyValuePair<string, string>("nro_C07","Número Endereço do Emitente"),
                new KeyValuePair<string, string>("xCpl_C08","Complemente Endereço do Emitente"),
                new KeyValuePair<string, string>("xBairro_C09","Bairro Endereço do Emitente"),
                new KeyValuePair<string, string>("cMun_C10","Código do Município IBGE Endereço do Emitente"),
                new KeyValuePair<string, string>("xMun_C11","Nome do Município do Emitente"),
                new KeyValuePair<string, string>("UF_C12","UF do Emitente"),
                new KeyValuePair<string, string>("CEP_C13","CEP do Emitente"),
                new KeyValuePair<string, string>("fone_C16","Telefone do Emitente"),
                new KeyValuePair<string, string>("IE_C17","IE do Emitente")
            };

            return lista;
        }

        /// <summary>
        /// Matching is by substring and in list order, so for busca "campo xLgr_E06 inválido" the
        /// result is ("xLgr_E06","Endereço do Destinatário"). With no match, FirstOrDefault yields
        /// the default pair, whose Key and Value are null; a null busca throws.
        /// </summary>
        public KeyValuePair<string,string> SelecionarTratamentoValidacoes(string busca) =>
            this.ListaTratamentoValidacoes().Where(r => busca.Contains(r.Key)).FirstOrDefault();
    }
}
