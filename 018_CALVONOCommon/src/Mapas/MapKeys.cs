namespace CALVONO.Common.Mapas
{
    public static class MapKeys
    {
        public static string SandboxConsumer { get { return "YOUR_SANDBOX_MAPS_API_KEY"; } }

        /// <summary>
        /// This and the keys below fall back to the sandbox key when in sandbox or when a debugger
        /// is attached.
        /// </summary>
        public static string MeldaniaUi { get { return Sandbox.IsSandbox || System.Diagnostics.Debugger.IsAttached ? SandboxConsumer : "YOUR_UI_MAPS_API_KEY"; } }

        /// <summary>
        /// Utilizado na impressão remota, leitura de chat-bot, e futuramente em qualquer aplicação que não tenha um requeste.Http.Referer.
        /// </summary>
        public static string MeldaniaWinforms { get { return Sandbox.IsSandbox || System.Diagnostics.Debugger.IsAttached ? SandboxConsumer : "YOUR_WINFORMS_MAPS_API_KEY"; } }

        public static string GestorConsumer { get { return Sandbox.IsSandbox || System.Diagnostics.Debugger.IsAttached ? SandboxConsumer : "YOUR_GESTOR_MAPS_API_KEY"; } }
    }
}
