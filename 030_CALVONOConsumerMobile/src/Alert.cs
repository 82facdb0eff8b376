namespace CALVONO.Consumer.Mobile
{
    /// <summary>
    /// Aviso guardado em TempData["TempDataAlerts"] e mostrado pelo layout; estilo e ícone vêm de
    /// <see cref="AlertStyles"/> e <see cref="AlertIcon"/>.
    /// </summary>
    public class Alert
    {
        public string AlertStyle { get; set; }
        public string AlertIcon { get; set; }
        public string Message { get; set; }
        public bool Dismissable { get; set; }
        public int Timeout { get; set; }
    }
}
