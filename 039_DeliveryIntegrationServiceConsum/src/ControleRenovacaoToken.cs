/*
 * Limits and records token-renewal attempts for one provider. A count of consecutive transient
 * failures is kept per provider in a static dictionary, which every instance shares under one
 * lock. GarantirConectado and GarantirForaDaEspera are guards: they throw when a disconnection is
 * recorded or when the current wait has not ended. The Registrar methods record how an attempt
 * went. A transient failure makes the wait longer, while a success or a provider refusal clears
 * the count, and a refusal also tries to save the disconnection through the settings service.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using System;
using System.Collections.Generic;

namespace DeliveryIntegration.Service.Consumer
{
    // Proteção contra loop de renovação de token. A espera de cada provedora vive em campo
    // estático, compartilhado entre as instâncias.
    public sealed class ControleRenovacaoToken
    {
        private const int TamanhoMaximoMotivo = 500;

        // Esperas crescentes após falhas seguidas; a partir da sexta, 15 minutos.
        private static readonly TimeSpan[] IntervalosEspera =
        {
            TimeSpan.FromSeconds(30),
            TimeSpan.FromMinutes(1),
            TimeSpan.FromMinutes(2),
            TimeSpan.FromMinutes(4),
            TimeSpan.FromMinutes(8),
            TimeSpan.FromMinutes(15),
        };

        /// <summary>
        /// Keyed by provider id, so instances built for the same provider see the same count and
        /// wait. An entry exists only from a transient failure until the next reset.
        /// </summary>
        private static readonly Dictionary<short, FalhasRenovacao> _falhasPorProvider = new Dictionary<short, FalhasRenovacao>();
        private static readonly object _sincronizacao = new object();

        readonly short _providerId;
        readonly string _nomeProvider;
        readonly IAppSettingsService _appSettingsService;
        readonly ILogger _logger;

        public ControleRenovacaoToken(short providerId, string nomeProvider, IAppSettingsService appSettingsService, ILogger logger)
        {
            _providerId = providerId;
            _nomeProvider = nomeProvider;
            _appSettingsService = appSettingsService;
            _logger = logger;
        }

        /// <summary>
        /// The caller passes in the stored disconnection record, and any non-null value blocks,
        /// whatever it contains.
        /// </summary>
        public void GarantirConectado(DesconexaoProvider desconexao)
        {
            if (desconexao != null)
                throw new IntegracaoDesconectadaException(_providerId, _nomeProvider, desconexao);
        }

        public void GarantirForaDaEspera()
        {
            DateTime? proximaTentativa;
            lock (_sincronizacao)
            {
                // Only the read happens under the lock; the comparison with the clock runs outside
                // it, on the copied value.
                proximaTentativa = _falhasPorProvider.TryGetValue(_providerId, out var falhas)
                    ? falhas.ProximaTentativa
                    : (DateTime?)null;
            }

            // With no entry, or a wait that has already passed, the attempt goes on; otherwise the
            // message says when the next try is allowed.
            if (proximaTentativa.HasValue && proximaTentativa.Value > DateTime.Now)
                throw new IntegrationApiException(null, null,
                    $"Renovação do token {_nomeProvider} aguardando após falha temporária. Próxima tentativa às {proximaTentativa:HH:mm:ss}.",
                    false, _nomeProvider);
        }

        public void RegistrarSucesso()
        {
            var falhasAnteriores = ZerarFalhas();
            if (falhasAnteriores > 0)
                _logger?.WriteInfo($"[{_nomeProvider}] Renovação do token normalizada após {falhasAnteriores} falha(s) temporária(s).");
        }

        // Reinicia a espera sem apagar o motivo da desconexão.
        public void ReiniciarEspera()
        {
            ZerarFalhas();
        }

        /// <summary>
        /// A refusal is final rather than transient, so the count is cleared. The returned
        /// exception, which the caller is expected to throw, carries the shortened reason and the
        /// current time.
        /// </summary>
        public IntegracaoDesconectadaException RegistrarRecusa(string loja, string motivo, Exception causa)
        {
            ZerarFalhas();
            // A reason over 500 characters is cut to its first 500 before it is logged and saved;
            // null passes through unchanged.
            if (motivo?.Length > TamanhoMaximoMotivo)
                motivo = motivo.Substring(0, TamanhoMaximoMotivo);

            _logger?.WriteException(causa);
            _logger?.WriteError(
                $"[{_nomeProvider}] Integração desconectada: o provider recusou a renovação do token. " +
                $"Loja: {loja}. Motivo: {motivo} Tentativas automáticas suspensas até nova autorização ou até o operador religar a integração.");

            try
            {
                _appSettingsService.RegistrarDesconexao(_providerId, motivo);
            }
            catch (Exception falhaAoGravar)
            {
                // If saving fails, the refusal is counted as a transient failure, so a wait starts
                // (30 seconds, since the count was just cleared), and the refusal exception is
                // still returned.
                RegistrarFalhaTransitoria(null, falhaAoGravar);
            }

            return new IntegracaoDesconectadaException(_providerId, _nomeProvider,
                new DesconexaoProvider { DesconectadoEm = DateTime.Now, Motivo = motivo });
        }

        public IntegrationApiException RegistrarFalhaTransitoria(int? statusCode, Exception causa)
        {
            int falhaNumero;
            DateTime proximaTentativa;
            lock (_sincronizacao)
            {
                if (!_falhasPorProvider.TryGetValue(_providerId, out var falhas))
                {
                    falhas = new FalhasRenovacao();
                    _falhasPorProvider.Add(_providerId, falhas);
                }
                falhas.Quantidade++;
                // The wait index is the failure count minus one, capped at the last entry. The 1st
                // failure waits 30 seconds, the 3rd waits 2 minutes, and the 6th and every later
                // one wait 15 minutes; for example, the 9th gives Min(9, 6) - 1 = 5.
                falhas.ProximaTentativa = DateTime.Now.Add(IntervalosEspera[Math.Min(falhas.Quantidade, IntervalosEspera.Length) - 1]);
                falhaNumero = falhas.Quantidade;
                proximaTentativa = falhas.ProximaTentativa;
            }

            var statusDescricao = statusCode.HasValue ? $" (HTTP {statusCode})" : "";
            _logger?.WriteException(causa);
            _logger?.WriteAlert($"[{_nomeProvider}] Falha temporária ao renovar o token{statusDescricao}, {falhaNumero}ª seguida. Próxima tentativa às {proximaTentativa:HH:mm:ss}.");

            return new IntegrationApiException(statusCode, null,
                $"Falha temporária ao renovar o token {_nomeProvider}{statusDescricao}. Próxima tentativa às {proximaTentativa:HH:mm:ss}.",
                false, _nomeProvider);
        }

        // Retorna quantas falhas acumuladas havia.
        int ZerarFalhas()
        {
            // The entry is removed rather than set to zero, so GarantirForaDaEspera sees no
            // pending wait at all.
            lock (_sincronizacao)
            {
                if (!_falhasPorProvider.TryGetValue(_providerId, out var falhas))
                    return 0;

                _falhasPorProvider.Remove(_providerId);
                return falhas.Quantidade;
            }
        }

        private sealed class FalhasRenovacao
        {
            public int Quantidade { get; set; }
            public DateTime ProximaTentativa { get; set; }
        }
    }
}
