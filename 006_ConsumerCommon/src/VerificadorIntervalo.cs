using System;

namespace Consumer.Common
{
    /// <summary>
    /// Tells whether a given period has elapsed since the last recorded update.
    /// </summary>
    public class VerificadorIntervalo
    {
        private TimeSpan? _intervalo = null;

        /// <summary>
        /// Null means never updated, which makes the check pass immediately.
        /// </summary>
        public DateTime? UltimaAtualizacao { get; private set; } = null;

        public VerificadorIntervalo()
        {

        }

        public VerificadorIntervalo(TimeSpan intervalo)
        {
            _intervalo = intervalo;
        }

        /// <summary>
        /// Atualiza a data do último acesso.
        /// </summary>
        public void Atualizar()
        {
            UltimaAtualizacao = DateTime.Now;
        }

        /// <summary>
        /// Reinicia a verificação.
        /// </summary>
        public void Reiniciar()
        {
            // After a restart the next check returns true.
            UltimaAtualizacao = null;
        }

        private bool VerificarInternal(TimeSpan periodo)
        {
            var pausaNecessaria = false;

            if (UltimaAtualizacao == null)
            {
                // With no previous update, the period counts as elapsed.
                return true;
            }

            var dif = DateTime.Now - UltimaAtualizacao.Value;
            // The boundary counts as elapsed: a 5-minute period is met at exactly 5 minutes.
            if (dif >= periodo)
            {
                pausaNecessaria = true;
            }

            return pausaNecessaria;
        }

        /// <summary>
        /// Verifica usando o intervalo.
        /// </summary>
        /// <returns>Verdadeiro, se estiver no período de espera.</returns>
        public bool Verificar()
        {
            if (_intervalo == null)
            {
                // Only the constructor with an interval sets it, so the parameterless constructor
                // requires the overload that takes a period.
                throw new ArgumentNullException("O intervalo deve ser especificado no contrutor.");
            }
            return VerificarInternal(_intervalo.Value);
        }

        /// <summary>
        /// Verifica pelo periodo parametrizado.
        /// </summary>
        /// <param name="periodo">Intervalo.</param>
        /// <returns>Verdadeiro, se estiver no período de espera.</returns>
        public bool Verificar(TimeSpan periodo)
        {
            return VerificarInternal(periodo);
        }

    }
}
