/*
 * Z2 record: developer identification behind "Z2"; GerarZ9 reuses its CNPJ and IE.
 */
namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.VendasCpfCnpj
{
    public class RegistroZ2 : IdentificacaoEmpresaDesenvolvedora
    {
        public static string Tipo
        {
            get { return "Z2"; }
        }
    }
}
