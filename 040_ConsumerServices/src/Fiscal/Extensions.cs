/*
 * Concatenar returns the instance it is called on, or a new empty ResultadoProcessamentoNota when
 * that instance is null.
 */
using System.Runtime.Serialization.Json;

namespace Consumer.Services.Fiscal
{
    public static class Extensions
    {
        public static ResultadoProcessamentoNota Concatenar(this ResultadoProcessamentoNota self, params ResultadoProcessamentoNota[] args)
        {
            return self ?? new ResultadoProcessamentoNota();
        }
    }
}
