/*
 * Declares two settable identity shapes, all strings. One is a company, with CNPJ, municipal and
 * state registrations and corporate name. The other is a system, with name and version.
 */
namespace Consumer.Services.Fiscal.UFs.SC.Arquivos
{
    public interface IIdentificacaoEmpresa
    {
        string Cnpj { get; set; }
        string InscricaoMunicipal { get; set; }
        string InscricaoEstadual { get; set; }
        string RazaoSocial { get; set; }
    }

    public interface IIdentificacaoSistema
    {
        string Nome { get; set; }
        string Versao { get; set; }
    }
}
