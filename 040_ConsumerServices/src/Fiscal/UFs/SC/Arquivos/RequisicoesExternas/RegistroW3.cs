/*
 * Defines the W3 record, taking every field from IdentificacaoSistema and adding only its type
 * code.
 */
using Consumer.CommonObjects;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.RequisicoesExternas
{
    public class RegistroW3 : IdentificacaoSistema
    {
        public static string Tipo => "W3";
    }
}
