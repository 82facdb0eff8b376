/*
 * Handles payment requests keyed by int codPagamento. Novo returns a fresh DTO and Salvar returns
 * the DTO, while Inserir and Atualizar are separate calls that each return an int.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Financas.SolicitacaoPagamentoModels;
using CALVONO.Common;
using System;

namespace Consumer.ServiceAbstractions.Services.Financas
{
    /// <summary>
    /// Define as funções vinculadas a recuperação de solicitações de pagamento
    /// </summary>
    public interface ISolicitacaoPagamentoService
    {
        SingleResponse<SolicitacaoPagamentoDto> Novo();

        SingleResponse<SolicitacaoPagamentoDto> Selecionar(int codPagamento);

        SingleResponse<SolicitacaoPagamentoDto> Salvar(SolicitacaoPagamentoDto dto);

        SingleResponse<int> Inserir(SolicitacaoPagamentoDto solic);

        SingleResponse<int> Atualizar(SolicitacaoPagamentoDto solic);

        /// <summary>
        /// Filters are pontoCaptura, tipoTransacao and situacao, passed as strings, plus an
        /// Intervalo&lt;DateTime&gt; period.
        /// </summary>
        ListResponse<SolicitacaoPagamentoDto> Pesquisar(string pontoCaptura,
                                                        Intervalo<DateTime> periodo,
                                                        string tipoTransacao,
                                                        string situacao);
    }
}
