using System.ComponentModel;

namespace Consumer.ServiceAbstractions.Services.ChatBots.ChatBotModels;

/// <summary>
/// The Description texts are what the bot shows as menu labels, so editing them changes the text
/// users see. The numeric values are the option numbers.
/// </summary>
public enum WhatsAppChatBotActionType
{
    /// <remarks>
    /// Não usar "\n" antes dos emoticons, pois certos dispositivos não conseguem renderizar corretamente.
    /// Basta deixar um espaço após o ":" para que o emoticon fique em uma linha somente.
    /// </remarks>
    [Description("Menu Principal")]
    ActionList = 0,

    [Description("Fazer Pedido Online 📝")]
    OrderFoodOnline = 1,

    [Description("Acessar Cardápio 📒")]
    AccessMenu = 2,

    [Description("Horário de Funcionamento 🕛")]
    BusinessHours = 3,

    [Description("Ver Endereço 🌎")]
    Address = 4,

    /// <summary>
    /// The U+FE0F selector makes the preceding symbol render as an emoji. Removing it changes how
    /// the icon looks on some devices.
    /// </summary>
    [Description("Acessar Meus Pedidos 🛍\uFE0F")]
    MyOrders = 5,

    [Description("Falar com Atendente 🗣\uFE0F")]
    TalkWithAttendant = 6
}
