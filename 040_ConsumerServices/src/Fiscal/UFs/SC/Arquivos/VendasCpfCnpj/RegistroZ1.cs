/*
 * Z1 record: store identification fields behind the "Z1" type code.
 */
namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.VendasCpfCnpj
{
    public class RegistroZ1 : IdentificacaoEmpresa
    {
        public static string Tipo
        {
            get { return "Z1"; }
        }
    }
}
