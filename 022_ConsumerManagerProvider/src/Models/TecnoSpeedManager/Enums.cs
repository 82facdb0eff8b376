/*
 * Status values for companies and fiscal modules; Ativa is an alias that shares Active's
 * underlying value 0.
 */
namespace Consumer.Manager.Provider.Models.TecnoSpeedManager
{
    public enum CompanyTecnoSpeedStatus
    {
        Active,
        Inactive,
        Ativa = Active
    }

    public enum FiscalModuleTecnoSpeedStatus
    {
        /// <summary>
        /// The explicit -1 keeps this apart from Active and Inactive, which take 0 and 1.
        /// </summary>
        NeverActivated = -1,
        Active,
        Inactive
    }
}
