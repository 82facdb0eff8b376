using CALVONO.Common.Extensions;

namespace Consumer.Common {

    /// <summary>
    /// Builds numbers of the form yyyyMMddHHmmss followed by a five-digit counter that resets each
    /// second.
    /// </summary>
    public static class SequenceGenerator {
        private static System.DateTime moment;
        private static int momentSequence;

        public static long GenerateLong() {
            var now = System.DateTime.Now;
            var moment = new System.DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
            // A new second restarts the counter at zero; within the same second it increments. The
            // static fields are not locked, so concurrent callers can collide.
            if (SequenceGenerator.moment != moment) {
                SequenceGenerator.moment = moment;
                SequenceGenerator.momentSequence = 0;
            } else {
                SequenceGenerator.momentSequence++;
            }

            string strData = moment.ToString("yyyyMMddHHmmss");
            // Example: 14:03:07 on 2024-05-01, third call that second, gives 2024050114030700002.
            // The counter exceeds five digits after 99999 calls in one second.
            string strSeq = SequenceGenerator.momentSequence.PreencherComZerosEsquerda(5);
            return System.Convert.ToInt64(strData + strSeq);
        }
    }
}
