/*
 * Converts the wizard entities WIZARD, WIZARDPERGUNTAS and WIZARDOPCOES to their service models
 * and back, as Map extension methods. Entity-to-model overloads build a new model with MapObject.
 * Model-to-entity overloads copy properties onto an entity the caller already holds.
 */
using Consumer.ServiceAbstractions.Services.Produtos.PerguntaModels;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Produtos
{
    public static class MapperPergunta
    {
        public static AssistenteModel Map(this WIZARD source)
        {
            var r = source.MapObject<AssistenteModel>();
            // The question code is set explicitly from CODIGOWIZARDPERGUNTA after the general
            // mapping.
            r.CodigoPergunta = source.CODIGOWIZARDPERGUNTA;
            return r;
        }

        public static void Map(this AssistenteModel source, WIZARD dest)
        {
            source.CopyPropertiesTo(dest);
        }

        public static PerguntaModel Map(this WIZARDPERGUNTAS source)
        {
            var r = source.MapObject<PerguntaModel>();
            // Cor is filled explicitly from the entity's ColorName after the general mapping.
            r.Cor = source.ColorName;
            return r;
        }

        public static void Map(this PerguntaModel source, WIZARDPERGUNTAS dest)
        {
            source.CopyPropertiesTo(dest);
        }

        public static PerguntaOpcaoModel Map(this WIZARDOPCOES source)
        {
            return source.MapObject<PerguntaOpcaoModel>();
        }

        public static void Map(this PerguntaOpcaoModel source, WIZARDOPCOES dest)
        {
            source.CopyPropertiesTo(dest);
        }
    }
}
