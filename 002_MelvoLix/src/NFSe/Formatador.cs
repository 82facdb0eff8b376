/*
 * Turns request data objects into the parameters that ServicoNFSe sends. Send, resolve, cancel and
 * discard get name-value pairs that are posted as a form. Print and query get a query string that
 * is appended to the URL after "?". Every builder starts with Grupo, Cnpj and NomeCidade. It then
 * adds the keys that identify the note, chosen by which concrete subclass of the data object was
 * passed, tested in the order Formato1, Formato2 and, where one exists, Formato3.
 */
using System.Collections.Generic;
using System.Linq;
using CALVONO.Common;
using CALVONO.Common.Extensions;

namespace MelvoLix.NFSe
{
    public static class Formatador
    {
        /// <summary>
        /// Builds the send form. The Arquivo field carries the whole TX2 text, so the converted
        /// emission travels as a single form value.
        /// </summary>
        public static KeyValuePair<string,string>[] RetornarConteudoForm(this DadosEnvio dados)
        {
            var formData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Grupo",dados.Grupo),
                new KeyValuePair<string, string>("Cnpj", dados.Cnpj),
                new KeyValuePair<string, string>("NomeCidade", dados.NomeCidade),                
                new KeyValuePair<string, string>("Arquivo", dados.ConteudoTx2)
            };

            
            return formData.ToArray();
        }

        /// <summary>
        /// Chooses the identifying fields by concrete type: Formato1 sends Handle and Formato2
        /// sends NumNFSe. Anything else is cast to Formato3 and sends the RPS type, series and
        /// number. Any other subtype makes that cast throw InvalidCastException. ServicoNFSe builds
        /// the form before its try block, so that exception reaches its caller.
        /// </summary>
        public static KeyValuePair<string, string>[] RetornarConteudoForm(this DadosResolucao dados)
        {
            var formData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Grupo",dados.Grupo),
                new KeyValuePair<string, string>("Cnpj", dados.Cnpj),
                new KeyValuePair<string, string>("NomeCidade", dados.NomeCidade)                
            };

            var formato1 = dados as DadosResolucaoFormato1;
            if (formato1 != null)
            {
                formData.Add(new KeyValuePair<string, string>("Handle", formato1.Handle.ToString()));
            }
            else
            {
                var formato2 = dados as DadosResolucaoFormato2;
                if (formato2 != null)
                {
                    formData.Add(new KeyValuePair<string, string>("NumNFSe", formato2.NumNFSe.ToString()));
                }
                else
                {
                    var formato3 = (DadosResolucaoFormato3) dados;
                    // The byte cast sends the enum's numeric value, not its name. A member whose
                    // underlying value is 1 goes out as "1".
                    formData.Add(new KeyValuePair<string, string>("TipoRps", ((byte)formato3.TipoRps).ToString()));
                    formData.Add(new KeyValuePair<string, string>("SerieRps", formato3.SerieRps));
                    formData.Add(new KeyValuePair<string, string>("NumRps", formato3.NumRps.ToString()));
                }
            }

            return formData.ToArray();
        }


        /// <summary>
        /// Same selection as the resolution form, applied to the cancellation subtypes: Handle,
        /// NumNFSe or the three RPS fields.
        /// </summary>
        public static KeyValuePair<string, string>[] RetornarConteudoForm(this DadosCancelamento dados)
        {
            var formData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Grupo",dados.Grupo),
                new KeyValuePair<string, string>("Cnpj", dados.Cnpj),
                new KeyValuePair<string, string>("NomeCidade", dados.NomeCidade)                
            };

            var formato1 = dados as DadosCancelamentoFormato1;
            if (formato1 != null)
            {
                formData.Add(new KeyValuePair<string, string>("Handle", formato1.Handle.ToString()));
            }
            else
            {
                var formato2 = dados as DadosCancelamentoFormato2;
                if (formato2 != null)
                {
                    formData.Add(new KeyValuePair<string, string>("NumNFSe", formato2.NumNFSe.ToString()));
                }
                else
                {
                    var formato3 = (DadosCancelamentoFormato3)dados;
                    formData.Add(new KeyValuePair<string, string>("TipoRps", ((byte)formato3.TipoRps).ToString()));
                    formData.Add(new KeyValuePair<string, string>("SerieRps", formato3.SerieRps));
                    formData.Add(new KeyValuePair<string, string>("NumRps", formato3.NumRps.ToString()));
                }
            }

            return formData.ToArray();
        }

        /// <summary>
        /// Only two subtypes are handled here. Formato1 sends Handle and Formato2 sends the RPS
        /// type, series and number. Any other subtype is not cast, and the form keeps just the
        /// three common fields.
        /// </summary>
        public static KeyValuePair<string, string>[] RetornarConteudoForm(this DadosDescarte dados)
        {
            var formData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Grupo",dados.Grupo),
                new KeyValuePair<string, string>("Cnpj", dados.Cnpj),
                new KeyValuePair<string, string>("NomeCidade", dados.NomeCidade)                
            };

            var formato1 = dados as DadosDescarteFormato1;
            if (formato1 != null)
            {
                formData.Add(new KeyValuePair<string, string>("Handle", formato1.Handle.ToString()));
            }
            else
            {
                var formato2 = dados as DadosDescarteFormato2;
                if (formato2 != null)
                {
                    // The numeric value of TipoRps is sent, as in the other RPS-based forms.
                    formData.Add(new KeyValuePair<string, string>("TipoRps", ((byte)formato2.TipoRps).ToString()));
                    formData.Add(new KeyValuePair<string, string>("SerieRps", formato2.SerieRps));
                    formData.Add(new KeyValuePair<string, string>("NumRps", formato2.NumRps.ToString()));
                }
            }

            return formData.ToArray();
        }

        /// <summary>
        /// Builds the print query. Url carries the numeric value of the TiposRetornoImpressao
        /// member. ImprimirAsync reads the same member to choose between a binary stream and a text
        /// reply.
        /// </summary>
        public static string RetornarQueryString(this DadosImpressao dados)
        {
            var valores = new List<string>
            {
                "Grupo".Concatenar(dados.Grupo),
                "Cnpj".Concatenar(dados.Cnpj),
                "NomeCidade".Concatenar(dados.NomeCidade),
                "Url".Concatenar((int) dados.Url)
            };

            var formato1 = dados as DadosImpressaoFormato1;
            if (formato1 != null)
            {
                valores.Add("Handle".Concatenar(formato1.Handle));
            }
            else
            {
                var formato2 = dados as DadosImpressaoFormato2;
                if (formato2 != null)
                {
                    valores.Add("NumNFSe".Concatenar(formato2.NumNFSe));
                }
                else 
                {
                    var formato3 = (DadosImpressaoFormato3) dados;
                    // Cast to int here, while the form builders cast to byte. Both give the same
                    // digits for any value from 0 to 255.
                    valores.Add("TipoRps".Concatenar((int)formato3.TipoRps));
                    valores.Add("SerieRps".Concatenar(formato3.SerieRps));
                    valores.Add("NumRps".Concatenar(formato3.NumRps.ToString()));
                }                
            }    

            return valores.FormatarQueryString();
        }

        /// <summary>
        /// Builds the query for ConsultarAsync. Campos is also handed to
        /// RetornoConsulta.TratarRetorno, so the fields requested here and the fields read from the
        /// reply come from one value.
        /// </summary>
        public static string RetornarQueryString(this DadosConsulta dados)
        {
            var valores = new List<string>
            {
                "Grupo".Concatenar(dados.Grupo),
                "Cnpj".Concatenar(dados.Cnpj),
                "NomeCidade".Concatenar(dados.NomeCidade),
                "Filtro".Concatenar(dados.Filtro),
                "Campos".Concatenar(dados.Campos)
            };
            // The view goes out only when one is asked for.
            if (!string.IsNullOrEmpty(dados.Visao))
                valores.Add("Visao".Concatenar(dados.Visao));

            return valores.FormatarQueryString();
        }
    }
}
