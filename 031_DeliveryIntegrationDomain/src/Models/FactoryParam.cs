/*
 * Inputs for factory code: consumer settings plus a custom-API provider. The empty constructor
 * leaves both null; the other sets only ConsumerSettings.
 */
using DeliveryIntegration.Domain.Models.CustomApi;

namespace DeliveryIntegration.Domain.Models
{
    public class FactoryParam
    {
        public FactoryParam() { }
        public FactoryParam(ConsumerSettingsModel consumerSettings)
        {
            ConsumerSettings = consumerSettings;
        }
        public ConsumerSettingsModel ConsumerSettings { get; set; }

        /// <summary>
        /// Usado apenas nas credenciais do Customized
        /// </summary>
        public CustomApiProvider CustomApi { get; set; }
    }
}
