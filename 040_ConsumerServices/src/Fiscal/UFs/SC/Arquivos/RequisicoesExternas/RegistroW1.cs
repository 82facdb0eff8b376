/*
 * W1 record: the store identification fields behind the "W1" type code.
 */
namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.RequisicoesExternas
{
    public class RegistroW1 : IdentificacaoEmpresa
    {
        public static string Tipo
        {
            get { return "W1"; }
        }
    }
}
