namespace DeliveryIntegration.Service.Didi.Models.Stores
{
    /// <summary>
    /// Numeric codes sent as biz_status when setting the store status.
    /// </summary>
    public static class StoreStatus
    {
        public static int Online => 1;
        public static int Offline => 2;
    }

    /// <summary>
    /// Codes for auto_switch; 3 combines automatic online and offline.
    /// </summary>
    public static class StoreStatusSwitch
    {
        public static int OnlineAutomatically => 1;
        public static int OfflineAutomatically => 2;
        public static int OnlineOfflineAutomatically => 3;
    }

    /// <summary>
    /// Sub status reported by the marketplace; only StoredOpened is mapped to an open store in this
    /// service.
    /// </summary>
    public static class SubBizStatus
    {
        public static int Default => 0;
        public static int StoredOpened => 1;
        public static int BusinessPaused => 2;
        public static int BusinessClosed => 3;
        public static int StoreDisconnected => 4;
        public static int StoreclosedForTheDay => 5;
        public static int StoreBlocked => 6;
        public static int StoreClosedBySystemControl => 7;
    }

    /// <summary>
    /// Maps store status error numbers to English text.
    /// </summary>
    public static class StatusStoreError
    {
        /// <summary>
        /// Returns null for any number not listed, so callers need a fallback message.
        /// </summary>
        public static string GetDescription(int errorNumber)
        {
            string result = null;

            // REFER: https://api-doc-pt.didiglobal.com/integration/API-txt/abertura_de_porta/abertura_de_porta_en-US.html#node-1-6
            switch (errorNumber)
            {
                case 10002: // Parameter error.
                    result = "Parameter error."; break;
                case 11010: // Unable to go online. If you can’t solve this problem after several attempts, contact your DiDi’s Rep.
                    result = "Unable to go online. If you can’t solve this problem after several attempts, contact your DiDi’s Rep."; break;
                case 11037: // Service not yet available in this area.
                    result = "Service not yet available in this area."; break;
                case 11040: // Unable to search for perimeter.
                    result = "Unable to search for perimeter."; break;
                case 11044: // Unable to update store’s operating status.
                    result = "Unable to update store’s operating status."; break;
                case 56101: // Incorrect store status.
                    result = "Incorrect store status."; break;
                case 58001: // Illegal business hours.
                    result = "Illegal business hours."; break;
            }

            return result;
        }
    }
}
