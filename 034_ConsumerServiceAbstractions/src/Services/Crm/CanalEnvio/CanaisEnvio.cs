/*
 * A single send channel, WhatsApp, numbered 1, so zero names no member.
 */
namespace Consumer.ServiceAbstractions.Services.Crm.CanalEnvio
{
    public enum CanaisEnvio
    {
        WhatsApp = 1,
    }
}
