using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Common;
using Consumer.Common.Formatting;
using Consumer.Utils.Extensions.Responses;
using Consumer.ServiceAbstractions;
using CALVONO.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Consumer.Core;
using MeldaNia.Dto;
using Consumer.Services.PedidoOnline.Extensions;
using Microsoft.VisualBasic;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.ChatBots;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoPersonalizadoModels;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using ChatBotModels = Consumer.ServiceAbstractions.Services.ChatBots.ChatBotModels;

namespace Consumer.Services.V20.ChatBots
{
    public static class ChatDataFlyweigth
    {
        private const string PROMPT_FILE = "wa-temp2";
        private static readonly string PromptFileName = Path.Combine(Consumer.Common.PathHelper.AppDataFolder, PROMPT_FILE);
        private static ILogger logger;
        private static DbAccessSettings dbSettings;

        public static void Initialize(ILogger log, DbAccessSettings settings)
        {
            logger = log;
            dbSettings = settings;
        }

        public static ChatBotModels.Merchant Merchant { get; private set; }
        public static List<ChatBotModels.WorkDay> WorkDays { get; private set; }
        public static List<string> PaymentMethods { get; private set; }
        public static string Instructions { get; set; }
        public static List<ProdutoPersonalizadoInfo> CustomProducts { get; set; }

        public static async Task<IExecutionResponse> CarregarDadosAsync(CancellationToken cancellationToken = default)
        {
            try
            {
                var botConfig = ConfiguracaoFlyweight.GetChatBotConfig(true);

                var cardapioOnlineResponse = await ApiMd.ObterCardapioNovo();
                if (!cardapioOnlineResponse.Success) 
                    return cardapioOnlineResponse;

                var cardapio = cardapioOnlineResponse.Model;
                if (cardapio == null) return new ExecutionResponse(false, "Houve um problema ao obter os dados do seu cardápio MeldaNia, faça a publicação e tente novamente.");

                var urlMerchant = cardapio.Url.RetornarUrlMeldaNia();
                if (!string.IsNullOrEmpty(cardapio.UrlDominio))
                {
                    urlMerchant = cardapio.UrlDominio;
                }

                Merchant = new ChatBotModels.Merchant()
                {
                    Name = cardapio.Nome,
                    Url = urlMerchant,
                    Phone = cardapio.Telefone,
                    MinimumOrderAmount = cardapio.ValorPedidoMinimoItens,
                    ShowAddress = cardapio.MostrarEndereco,
                    EatInPlaceEnabled = cardapio.HabilitarConsumirLocal,
                    PickupEnabled = cardapio.HabilitarRetirada,
                    DeliveryEnabled = cardapio.HabilitarDelivery,
                    Street = cardapio.Endereco,
                    Number = cardapio.Numero,
                    City = cardapio.Cidade,
                    State = cardapio.UF
                };

                WorkDays = (await ApiMd.ObterHorarioFuncionamentoMd())
                    .Where(r => !r.DataDelete.HasValue)
                    .OrderBy(r => r.DiaSemana)
                    .ThenBy(r => r.HorarioInicio)
                    .Select(r => new ChatBotModels.WorkDay
                    {
                        DayOfWeek = r.DiaSemana + 1,
                        StartAt = r.HorarioInicio,
                        EndAt = r.HorarioFim
                    }).ToList();

                PaymentMethods = (await ApiMd.ObterMdMetodosPagamentos())
                    .Where(r => !r.DataDelete.HasValue)
                    .OrderBy(r => r.FormaPagtoBandeiraDescricao)
                    .Select(r => r.FormaPagtoBandeiraDescricao)
                    .ToList();

                var productsResponse = ((IServiceFactory)new ServiceFactory(logger, dbSettings)).CriarProdutoPersonalizadoService(null).ListarComTamanhoAtivo(true);
                productsResponse.ThrowWhenFalse();
                CustomProducts = productsResponse.Model.ToList();

                Instructions = PreparePrompt(botConfig);

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        private static string PreparePrompt(ChatBotConfig botConfig)
        {
            var deveEnviarIntrucoesDefault =
                botConfig.PermiteEnviarPromptDefault ||
                botConfig.PermiteEnviarInfoRestaurante ||
                botConfig.PermiteEnviarInfoProdutos;

            if (!deveEnviarIntrucoesDefault)
            {
                string emptyOutput = string.Empty;
                WritePromptOutput(emptyOutput);
                return emptyOutput;
            }

            var instrucoesDefault = "{restaurante}\n\n{produtos}";

            if (botConfig.PermiteEnviarPromptDefault)
            {
                DownloadPrompt();
                instrucoesDefault = File.ReadAllText(PromptFileName, Encoding.GetEncoding("iso-8859-1")).Base64Decode();
            }

            var instrucoesRestaurante = string.Empty;
            if (botConfig.PermiteEnviarInfoRestaurante)
            {
                instrucoesRestaurante = GetMerchantInfos();
            }

            var instrucoesProdutos = string.Empty;

            if (botConfig.PermiteEnviarInfoProdutos)
            {
                instrucoesProdutos = GetMerchantProducts(botConfig.ProductTemplate);
            }

            var instructionsOutput = instrucoesDefault
                .Replace("{urlCompleta}", Merchant.Url)
                .Replace("{restaurante}", instrucoesRestaurante)
                .Replace("{produtos}", instrucoesProdutos);

            if (CustomProducts.Any())
            {
                instructionsOutput = instructionsOutput
                    .Replace("{instrucao_adicional_produto}",
                       "\nQuando o cliente pedir um(a) "
                        + string.Join(", ", CustomProducts.Select(p => p.Descricao))
                        + " ou item meio a meio, metade um sabor e metade outro, informe ele que será necessário realizar o pedido pelo link.\n"
                    );
            }
            else
            {
                instructionsOutput = instructionsOutput
                    .Replace("{instrucao_adicional_produto}", string.Empty);
            }

            WritePromptOutput(instructionsOutput);
            return instructionsOutput;
        }

        private static void DownloadPrompt()
        {
            try
            {
                using (var client = new System.Net.WebClient())
                {
                    var result = client.DownloadString(new Uri(DownloadHelper.UrlWhatsAppBotPrompt));
                    File.WriteAllText(PromptFileName, result.Base64Encode());
                }
            }
            catch
            {
                // ignore
            }
        }

        public static string GetMerchantProducts(string productsTemplate)
        {
            try
            {
                var parametroLista = new PesquisaListaTipoProdutoParam
                {
                    Tipos = new List<ProdutoTipos> { ProdutoTipos.Pizza, ProdutoTipos.Generico },
                    Plataforma = PlataformaVendaProdutos.PizzaOnline,
                    SomenteAtivos = true
                };

                var produtoListPagedResponse = new ServiceFactory(null, dbSettings).CriarProdutoService().ListarPorTipoProduto(parametroLista);

                List<string> output = produtoListPagedResponse?.Model
                    ?.OrderBy(p => p.NomeCategoriaProduto)
                    .ThenBy(p => p?.Tipo)
                    .ThenBy(p => p.NomeSimplesProduto)
                    .ThenBy(p => p?.Tamanho)
                    .Select(p => productsTemplate
                        .Replace("{nome_categoria}", p.NomeCategoriaProduto.Trim())
                        .Replace("{tipo_produto}", p.Tipo?.Trim())
                        .Replace("{nome_produto}", p.NomeSimplesProduto.Trim())
                        .Replace("{tamanho_produto}", p.Tamanho?.Trim())
                        .Replace("{descricao_produto}", p.Descricao?.Trim())
                        .Replace("{preco_venda}", p.Valor.ToString("C"))
                    ).ToList();
                string all = string.Join("\n\n", output);
                return "\r\n## Início do Produtos.txt - informações sobre os produtos disponíveis no site para pedidos ##\r\n" +
                    GetSanitizedProductsPrompt(all) +
                    "\r\n## Fim do Produtos.txt ##";
            }
            catch
            {
                return string.Empty;
            }
        }

        public static string GetMerchantInfos()
        {
            try
            {
                var openingSchedules = new StringBuilder();

                foreach (var workday in WorkDays)
                {
                    var dayName = DateAndTime.WeekdayName(workday.DayOfWeek, true, FirstDayOfWeek.Sunday);
                    openingSchedules.AppendLine($"{dayName.ToUpper()} - {workday.StartAt:hh\\:mm} às {workday.EndAt:hh\\:mm}");
                }

                var txtAddress = new StringBuilder();

                if (Merchant.ShowAddress)
                {
                    if (Merchant.EatInPlaceEnabled || Merchant.PickupEnabled)
                    {
                        txtAddress.AppendLine();

                        txtAddress.AppendLine("Endereço:");
                        txtAddress.AppendLine(Merchant.Street + ", " +
                             Merchant.Number + ", " +
                             Merchant.City + ", " +
                             Merchant.State);

                        txtAddress.AppendLine();
                    }
                }

                var txtMinimumOrderAmount = new StringBuilder();

                if (Merchant.MinimumOrderAmount > 0)
                {
                    txtMinimumOrderAmount.AppendLine();

                    txtMinimumOrderAmount.AppendLine($"Pedido Mínimo: {Merchant.MinimumOrderAmount:C}");

                    txtMinimumOrderAmount.AppendLine();

                }

                var txtDineSettings = new StringBuilder();

                if (Merchant.DeliveryEnabled)
                {
                    txtDineSettings.AppendLine("Delivery");
                }

                if (Merchant.PickupEnabled)
                {
                    txtDineSettings.AppendLine("Retirada");
                }

                if (Merchant.EatInPlaceEnabled)
                {
                    txtDineSettings.AppendLine("Consumir no local");
                }

                string txtDeliveryFees = LoadDeliveryFees();

                return $@"
## Início do Restaurante.txt - informações sobre o restaurante ##
{txtDeliveryFees}
Horários de Funcionamento:
{openingSchedules}
Telefone:
{Merchant.Phone}
{txtAddress}
Opções de entrega:
{txtDineSettings}
Opções de pagamento:
{string.Join("\n", PaymentMethods)}
{txtMinimumOrderAmount}

## Fim do Restaurante.txt ##";
            }
            catch
            {
                return string.Empty;
            }
        }

        private static string LoadDeliveryFees()
        {
            try
            {
                var ret = new ServiceFactory(null, dbSettings)
                    .CriarProdutoInfoService()
                    .ListarTaxaEntrega();

                var tempoEstimadoEntregaMinimo = ret?.Model
                ?.Min(p => p.TempoEstimadoEmMinutos);

                var tempoEstimadoEntregaMaximo = ret?.Model
                ?.Max(p => p.TempoEstimadoEmMinutos);

                if (!tempoEstimadoEntregaMinimo.HasValue || !tempoEstimadoEntregaMaximo.HasValue) return string.Empty;

                return $"\\nTempo de Entrega: {tempoEstimadoEntregaMinimo}-{tempoEstimadoEntregaMaximo}min\\n";

            }
            catch
            {
                return string.Empty;
            }

        }

        private static string GetSanitizedProductsPrompt(string products)
        {
            return Regex.Replace(products, @"(?<=\S)\s+(?=\S)|(\r\n)|(\n\n)",
                       match =>
                       {
                           if (!match.Value.Contains("\r\n"))
                           {
                               if (!match.Value.Contains("\n\n"))
                               {
                                   return " ";
                               }

                               return "\n\n";
                           }
                           return "\r\n";
                       }
                   );
        }

        private static void WritePromptOutput(string instructionsOutput)
        {
        }
    }
}
