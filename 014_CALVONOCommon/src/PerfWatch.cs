using System.Diagnostics;

namespace CALVONO.Common {
    public class PerfWatch {
        private readonly Stopwatch stopWatch;

        public PerfWatch() {
            stopWatch = new Stopwatch();
        }

        //inicia o contador de tempo
        public void Start() {
            stopWatch.Start();
        }

        //para o contador de tempo e retorna o tempo formatado
        public string Stop() {
            stopWatch.Stop();
            System.TimeSpan ts = stopWatch.Elapsed;
            // Milliseconds / 10 gives hundredths, e.g. 1h 2m 3s 456ms becomes "01:02:03.45". Whole
            // days are not shown.
            return string.Format("{0:00}:{1:00}:{2:00}.{3:00}", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
        }

        //instancia classe pronta para uso, ja com inicio chamado
        public static PerfWatch Create() {
            PerfWatch p = new PerfWatch();
            p.stopWatch.Start();
            return p;
        }
    }
}
