/*
 * Z3 record: system name and version behind the "Z3" type code.
 */
namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.VendasCpfCnpj
{
    public class RegistroZ3 : IdentificacaoSistema
    {
        public static string Tipo
        {
            get { return "Z3"; }
        }
    }
}
