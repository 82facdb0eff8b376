/*
 * W2 record: developer identification behind "W2"; GerarW5 reuses its CNPJ and IE.
 */
namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.RequisicoesExternas
{
    public class RegistroW2 : IdentificacaoEmpresaDesenvolvedora
    {
        public static string Tipo
        {
            get { return "W2"; }
        }
    }
}
