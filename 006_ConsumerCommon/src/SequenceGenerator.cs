using CALVONO.Common.Extensions;

namespace Consumer.Common {

    /// <summary>
    /// Builds numbers of the form yyyyMMddHHmmss followed by a five-digit counter that resets each
    /// second.
    /// </summary>
    public static class SequenceGenerator {
        private static System.DateTime moment;
        private static int momentSequence;
        private static readonly object syncRoot = new object();

        public static long GenerateLong() {
            System.DateTime moment;
            // A new second restarts the counter at zero; within the same second it increments. The
            // clock is read and the static fields are updated under a lock, so concurrent callers
            // get distinct values.
            int sequence;
            lock (syncRoot) {
                var now = System.DateTime.Now;
                moment = new System.DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
                if (SequenceGenerator.moment != moment) {
                    SequenceGenerator.moment = moment;
                    SequenceGenerator.momentSequence = 0;
                } else {
                    SequenceGenerator.momentSequence++;
                }
                sequence = SequenceGenerator.momentSequence;
            }

            string strData = moment.ToString("yyyyMMddHHmmss");
            // Example: 14:03:07 on 2024-05-01, third call that second, gives 2024050114030700002.
            // The counter exceeds five digits after 99999 calls in one second.
            string strSeq = sequence.PreencherComZerosEsquerda(5);
            return System.Convert.ToInt64(strData + strSeq);
        }
    }
}
