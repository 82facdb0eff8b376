/*
 * Produces the chatbot's fixed Portuguese texts: a welcome message, menu and link pages, business
 * hours, the address, order confirmation and status notices, and error, menu-return, footer and
 * exit lines, using the WhatsApp formatting helper for markup. Instance methods read the Merchant
 * and Workdays given to the constructor; both have public setters, so they can be replaced between
 * calls. The static members need no instance, which is how the order formatter obtains its footer.
 * Most navigation replies end with the same back-to-menu hint, so changing that hint changes all
 * of them.
 */
using Consumer.Common.Formatting;
using Consumer.ServiceAbstractions.Services.ChatBots;
using Consumer.ServiceAbstractions.Services.ChatBots.ChatBotModels;
using Microsoft.VisualBasic;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Text;

namespace Consumer.Services.V20.ChatBots
{
    public class SystemTextMessageService : ITextMessageService
    {
        #region Constructors

        private readonly ITextFormatting formatting;

        public Merchant Merchant { get; set; }

        public List<WorkDay> Workdays { get; set; }

        /// <summary>
        /// Keyword shown in the exit message; the user is told to type it to unsubscribe.
        /// </summary>
        public static string Sair
        {
            get { return "SAIR"; }
        }

        public SystemTextMessageService(Merchant merchant, List<WorkDay> workdays)
        {
            Merchant = merchant;
            Workdays = workdays;
            formatting = new WhatsAppFormatting();
        }

        #endregion

        public string CreateWelcomeMessage(string contactProfileName)
        {
            return new StringBuilder()
                .AppendLine($"Olá, {contactProfileName}!")
                .AppendLine()
                .AppendLine("Seja bem-vindo ao nosso estabelecimento!")
                .AppendLine()
                .AppendLine("Para fazer seu pedido, acesse nosso cardápio digital:")
                .AppendLine(Merchant.Url)
                .ToString();
        }

        public string GetMenuDescription()
        {
            return "Digite uma das opções abaixo:";
        }

        /// <summary>
        /// Returns the text produced by the enum's ToDescription extension for the given action.
        /// </summary>
        public string GetActionDescription(WhatsAppChatBotActionType botActionType)
        {
            return botActionType.ToDescription();
        }

        /// <summary>
        /// The link pages mix Environment.NewLine before the URL with a literal "\n\n" before the
        /// menu hint.
        /// </summary>
        public string GetMessageToOrder()
        {
            return $"Para fazer seu pedido, clique no link:{Environment.NewLine}{Merchant.Url}" + $"\n\n" +
                   $"{CreateBackToMenuMessage()}";
        }

        public string GetMessageToAccessMerchant()
        {
            return $"Para acessar o cardápio, clique no link:{Environment.NewLine}{Merchant.Url}" + $"\n\n" +
                   $"{CreateBackToMenuMessage()}";
        }

        public string GetMessageToSeeOrders()
        {
            // The customer orders path is appended straight to Merchant.Url, so a trailing slash
            // in the URL yields a double slash.
            return $"Para ver seus últimos pedidos, clique no link:{Environment.NewLine}{Merchant.Url + "/cliente/pedidos"}" + $"\n\n" +
                   $"{CreateBackToMenuMessage()}";
        }

        public string GetMerchantBusinessHoursMessage()
        {
            // Today's DayOfWeek enum (Sunday = 0) is shifted to the 1-based, Sunday-first
            // numbering WeekdayName expects; e.g. Tuesday, 2, becomes 3 and yields the abbreviated
            // Tuesday name, so workday.DayOfWeek must use that same 1-based numbering to match.
            var daysOfWeek = DateAndTime.WeekdayName(CALVONO.Common.Helper.ToInt32(DateTime.Today.DayOfWeek) + 1, true, FirstDayOfWeek.Sunday);
            string messagePriority = null;
            var message = new StringBuilder();
            string dayOfWeek, dayWithHour;
            // With an empty Workdays list, the text holds only the header, "HOJE - FECHADO" and
            // the menu hint.
            foreach (var workday in Workdays)
            {
                dayOfWeek = DateAndTime.WeekdayName(workday.DayOfWeek, true, FirstDayOfWeek.Sunday);
                dayWithHour = formatting.ToMonospaceEscaped(string.Format("{0} - {1:hh\\:mm} às {2:hh\\:mm}", dayOfWeek.ToUpper(), workday.StartAt, workday.EndAt));
                message.AppendLine(dayWithHour);
                // If several workdays share today's name, the last one wins the "HOJE" line.
                if (daysOfWeek == dayOfWeek)
                {
                    messagePriority = formatting.ToBold(string.Format("> HOJE - {0:hh\\:mm} às {1:hh\\:mm}", workday.StartAt, workday.EndAt)) + "\n\n";
                }
            }
            if (messagePriority == null)
            {
                messagePriority = formatting.ToBold($"> HOJE - FECHADO") + "\n\n";
            }
            // Both inserts go at position 0, so the header inserted last ends up first, followed
            // by the today line, then the weekly list.
            message.Insert(0, messagePriority).Insert(0, $"Segue abaixo nosso horário de funcionamento:\n\n");
            message.AppendLine($"\n\n{CreateBackToMenuMessage()}");
            return message.ToString();
        }

        public string GetMerchantAddressMessage()
        {
            string message = null;
            // The street address is shown only when the merchant allows it and offers eat-in or
            // pickup; delivery-only merchants get the delivery notice, and every other case gets
            // the no-location text.
            if (Merchant.ShowAddress && (Merchant.EatInPlaceEnabled || Merchant.PickupEnabled))
            {
                message = "Segue abaixo nosso endereço:\n\n> " + Merchant.Street + ", " + Merchant.Number + ", " + Merchant.City + ", " + Merchant.State;
            }
            else if (!Merchant.EatInPlaceEnabled && !Merchant.PickupEnabled && Merchant.DeliveryEnabled)
            {
                message = "No momento trabalhamos apenas com *Delivery* em nosso estabelecimento.";
            }
            else
            {
                message = $"No momento não fornecemos a localização de nosso estabelecimento.";
            }
            message += $"\n\n{CreateBackToMenuMessage()}";
            return message;
        }

        public string TransferToAttendant()
        {
            return $"{formatting.ToItalic($"Um atendente foi solicitado, por favor, aguarde...")} ⏳";
        }

        public string CreateConfirmationMessage(string contactProfileName)
        {

            string[] confirmationMessages = new string[]
            {
                $"{contactProfileName}, seu pedido foi confirmado e está em produção!",
            };
            // Next's upper bound is exclusive, so the index always stays inside the array; adding
            // strings to it widens the choice.
            Random random = new Random();
            int indiceAleatorio = random.Next(0, confirmationMessages.Length);
            string randomConfirmationMessage = confirmationMessages[indiceAleatorio];
            return randomConfirmationMessage;
        }

        public string CreateStatusMessage(Guid meldaNiaGuid, string status, string contactProfileName)
        {

            string[] readyForPickupMessages = new string[]
            {
                $"{contactProfileName}, ótimas notícias! Seu pedido está pronto para retirar. 📦",
            };

            string[] dispatchedMessages = new string[]
            {
                $"{contactProfileName}! Passando para dizer que seu pedido já saiu para entrega! 🛵💨",
            };

            string[] finishedMessages = new string[]
            {
                $"{contactProfileName}, agradecemos o seu pedido!",
            };

            string currentMessage;

            // Exact, case-sensitive match on one-letter codes; null or any other code falls to the
            // generic text.
            switch (status)
            {
                case "A":
                    Random readyForPickupRandom = new Random();
                    int readyForPickupIndex = readyForPickupRandom.Next(0, readyForPickupMessages.Length);
                    string randomReadyForPickupMessage = readyForPickupMessages[readyForPickupIndex];
                    currentMessage = randomReadyForPickupMessage;
                    break;

                case "S":
                    Random dispatchedRandom = new Random();
                    int dispatchedIndex = dispatchedRandom.Next(0, dispatchedMessages.Length);
                    string randomDispatchedMessage = dispatchedMessages[dispatchedIndex];
                    // Only the dispatched notice adds a tracking link built from Merchant.Url and
                    // the given Guid.
                    currentMessage = $"{randomDispatchedMessage}{Environment.NewLine}{Environment.NewLine}" +
                                     $"Acompanhar: {Merchant.Url}/pedido/acompanhar/{meldaNiaGuid}";
                    break;

                case "F":
                    Random finishedRandom = new Random();
                    int finishedIndex = finishedRandom.Next(0, finishedMessages.Length);
                    string randomFinishedMessage = finishedMessages[finishedIndex];
                    currentMessage = randomFinishedMessage;
                    break;

                default:
                    currentMessage = $"O status do seu pedido foi alterado.";
                    break;
            }

            return currentMessage;
        }

        public string CreateBotExecutionErrorMessage()
        {
            return $"Não foi possível processar a mensagem!{Environment.NewLine}Por favor, tente novamente.";
        }

        public string CreateBackToMenuMessage()
        {
            // The asterisks put a bold 0 inside the italic hint.
            return $"{formatting.ToItalic($"Digite \"*0*\" para voltar ao menu.")}";
        }

        /// <summary>
        /// Static, so it can be called without a merchant, as the order formatter does.
        /// </summary>
        public static string CreateFooterMessage()
        {
            return "`by Consumer`";
        }

        public static string CreateExitMessage()
        {
            return $"_Digite {Sair} para desinscrever-se._";
        }
    }
}
