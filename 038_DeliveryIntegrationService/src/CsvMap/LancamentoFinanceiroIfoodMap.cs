/*
 * Maps the columns of an iFood financial-entry CSV, matched by header name, onto
 * LancamentoFinanceiroModel properties for CsvHelper. CsvInternalHelper.LerArquivoCsv applies the
 * map when it is passed as TMap. Columns marked Optional may be missing from the header without
 * failing the read. Every other mapped header must be present, or CsvHelper's default header
 * validation rejects the file.
 */
using CsvHelper.Configuration;
using DeliveryIntegration.Domain.Models.Financial;

namespace DeliveryIntegration.Service.CsvMap
{
    public class LancamentoFinanceiroIfoodMap : ClassMap<LancamentoFinanceiroModel>
    {
        public LancamentoFinanceiroIfoodMap()
        {
            // Mapeamento baseado na tabela fornecida
            Map(m => m.Competencia).Name("competencia");
            // The event date is optional, so files without a data_fato_gerador column still load
            // and the property keeps its default value.
            Map(m => m.DataFatoGerador).Name("data_fato_gerador").Optional();
            Map(m => m.FatoGerador).Name("fato_gerador");
            Map(m => m.TipoLancamento).Name("tipo_lancamento");
            Map(m => m.DescricaoLancamento).Name("descricao_lancamento");
            Map(m => m.Valor).Name("valor");
            Map(m => m.BaseCalculo).Name("base_calculo");
            Map(m => m.PercentualTaxa).Name("percentual_taxa");

            // Pedido associado
            Map(m => m.PedidoAssociadoIfood).Name("pedido_associado_ifood");
            Map(m => m.PedidoAssociadoIfoodCurto).Name("pedido_associado_ifood_curto");
            // Of the order identifiers, only the external one may be absent; both iFood order
            // columns are required.
            Map(m => m.PedidoAssociadoExterno).Name("pedido_associado_externo").Optional();
            Map(m => m.MotivoCancelamento).Name("motivo_cancelamento");
            Map(m => m.DescricaoOcorrencia).Name("descricao_ocorrencia").Optional();
            Map(m => m.DataCriacaoPedidoAssociado).Name("data_criacao_pedido_associado");

            // Repasse
            Map(m => m.DataRepasseEsperada).Name("data_repasse_esperada");
            Map(m => m.ValorTransacao).Name("valor_transacao");

            // Loja
            Map(m => m.LojaId).Name("loja_id");
            Map(m => m.LojaIdCurto).Name("loja_id_curto");
            Map(m => m.LojaIdExterno).Name("loja_id_externo").Optional();
            Map(m => m.Cnpj).Name("cnpj");

            // Outros campos
            Map(m => m.Titulo).Name("titulo").Optional();
            Map(m => m.DataFaturamento).Name("data_faturamento");
            Map(m => m.DataApuracaoInicio).Name("data_apuracao_inicio");
            Map(m => m.DataApuracaoFim).Name("data_apuracao_fim");
            // Only the initial basket value is optional, so a file with just one of the two basket
            // columns must carry valor_cesta_final.
            Map(m => m.ValorCestaInicial).Name("valor_cesta_inicial").Optional();
            Map(m => m.ValorCestaFinal).Name("valor_cesta_final");
            Map(m => m.ResponsavelTransacao).Name("responsavel_transacao");
            Map(m => m.CanalVendas).Name("canal_vendas");
            Map(m => m.ImpactoNoRepasse).Name("impacto_no_repasse").Optional();
        }
    }
}
