/*
 * Carries a collaborator code, a user code and a machine id, which can be set only inside this
 * assembly.
 */
namespace CALVONO.Consumer.Mobile.Models
{
    public class InfoAmbienteParam
    {
        public int CodigoColaborador { get; internal set; }

        public int CodigoUsuario { get; internal set; }

        public string MaquinaId { get; internal set; }
    }
}
