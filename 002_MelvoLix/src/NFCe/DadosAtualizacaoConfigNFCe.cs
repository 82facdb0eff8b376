namespace MelvoLix.NFCe
{
/// <summary>
/// Estrutura de dados usada para acessar outro banco ou outra tabela. (esta funcionalidade terá de ser habilitada na plataforma)
/// </summary>
public class DadosAtualizacaoConfigNFCe
{
public string Grupo { get; set; }

public string Cnpj { get; set; }

/// <summary>
/// Comando (format = nome!=valor) ou Campo (X=1500;Y=2000)
/// </summary>
public string ComandoOuCampo { get; set; }
}
}
