/*
 * Declares the text builder for chatbot replies: welcome, menu, action labels, address, business
 * hours, ordering and order links, attendant handoff, confirmation, status and error messages.
 * Merchant and Workdays are settable nullable state held on the same instance as these methods.
 */
using System;
using System.Collections.Generic;
using Consumer.ServiceAbstractions.Services.ChatBots.ChatBotModels;

namespace Consumer.ServiceAbstractions.Services.ChatBots;

public interface ITextMessageService
{
    Merchant? Merchant { get; set; }
    List<WorkDay>? Workdays { get; set; }

    string CreateWelcomeMessage(string contactProfileName);
    string GetMenuDescription();
    /// <summary>
    /// The values of WhatsAppChatBotActionType carry Description attributes that hold the visible
    /// labels, for example "Menu Principal" for ActionList.
    /// </summary>
    string GetActionDescription(WhatsAppChatBotActionType botActionType);
    string GetMerchantAddressMessage();
    string GetMerchantBusinessHoursMessage();
    string GetMessageToAccessMerchant();
    string GetMessageToOrder();
    string GetMessageToSeeOrders();
    string TransferToAttendant();
    string CreateConfirmationMessage(string contactProfileName);
    string CreateStatusMessage(Guid meldaNiaGuid, string status, string contactProfileName);
    string CreateBotExecutionErrorMessage();
}
