/*
 * Describes one placeholder for display: its name, a description and an example.
 */
namespace Consumer.ServiceAbstractions.Services.Crm.Campanhas;

public class CampanhaVariavelModel
{
    public string Nome { get; set; }
    public string Descricao { get; set; }
    public string Exemplo { get; set; }
}
