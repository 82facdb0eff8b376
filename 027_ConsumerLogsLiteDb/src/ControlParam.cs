/*
 * Holds the single control record, Id 1, whose DbId the provider compares.
 */
namespace Consumer.Logs.LiteDb
{
    public class ControlParam
    {
        public int Id { get; set; }

        public string DbId { get; set; }
    }
}
