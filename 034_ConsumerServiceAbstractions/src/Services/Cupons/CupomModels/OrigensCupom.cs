/*
 * Two coupon origins with implicit values 0 and 1; the default is Consumer.
 */
namespace Consumer.ServiceAbstractions.Services.Cupons.CupomModels
{
    public enum OrigensCupom
    {
        Consumer,
        MeldaNia,
    }

}
