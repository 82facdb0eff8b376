/*
 * Static checks that turn a nullable subscription id into feature permissions by comparing it with
 * fixed id values. Only the id and the attached debugger are read.
 */
using System.Diagnostics;
using CALVONO.Common;

namespace Consumer.Services.Assinatura
{
    public class AssinaturaValidacoes
    {
        public static bool PermiteEnviarPush(int? id)
        {
            // A null id never equals any of these values, so it returns false.
            if (id == 9 || id == 10 || id == 15 || id == 16)
            {
                return true;
            }

            return false;
        }

        public static bool NaoTemMeldaniaOuBasico(int? id)
        {
            // A null id counts the same as id 14.
            if (id == 14 || !id.HasValue)
            {
                return true;
            }

            return false;
        }

        public static bool PermiteUsarBotComGpt(int? id)
        {
            bool result = id == 16;
            // With a debugger attached, id 8 is also allowed, so debug runs differ from normal
            // ones.
            if (Debugger.IsAttached && id == 8)
            {
                result = true;
            }

            return result;
        }

        public static bool PermiteUsarBotSemGpt(int? id)
        {
            if (id == 15 || id == 14)
            {
                return true;
            }

            return false;
        }
    }
}
