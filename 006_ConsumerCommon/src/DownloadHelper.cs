/*
 * Builds download and help addresses as read-only strings, most of them by appending file paths to
 * UrlBase or one of its subfolder properties. Two getters pick an x64 or 32-bit file when they are
 * read: the Firebird archive by operating system bitness and the CefSharp DLL by process bitness.
 * Nothing is cached, so every read rebuilds the string from the properties it is made of.
 */
using System;

namespace Consumer.Common
{
    public class DownloadHelper
    {
        public static string Site
        {
            // Carries no scheme, so UrlAjuda and UrlDownload built on it have none either, unlike
            // UrlBase.
            get { return "software.example"; }
        }

        public static string UrlAjuda
        {
            get { return Site + "/help-chat.html"; }
        }

        public static string UrlDownload
        {
            get { return Site + "/download-sucesso"; }
        }

        public static string UrlBase
        {
            // Root for the setup, Firebird, NeverStop, CefSharp, WhatsApp and fiscal component
            // downloads below.
            get { return "https://files.software.example/public"; }
        }
        public static string UrlSetup
        {
            get { return UrlBase + "/setup"; }
        }

        public static string ObterSetupPorVersao(string versao)
        {
            // The version is inserted unchecked: "1.2.3" yields UrlSetup plus
            // /Setup-Consumer-1.2.3.exe, and a null or empty version leaves Setup-Consumer-.exe.
            return $"{UrlSetup}/Setup-Consumer-{versao}.exe";
        }

        // Firebird 
        public static string UrlFirebird
        {
            get { return UrlBase + "/firebird"; }
        }
        public static string InstaladorFirebirdCustom
        {
            get
            {
                string urlFb = "";

                // Uses operating system bitness, so a 32-bit process on 64-bit Windows still gets
                // the x64 archive.
                if (Environment.Is64BitOperatingSystem)
                {
                    urlFb = UrlFirebird + "/Firebird-2.5.6.27020-0_x64.zip";
                }
                else
                    urlFb = UrlFirebird + "/Firebird-2.5.6.27020-0_Win32.zip";

                return urlFb;
            }

        }

        // Firebird v4
        public static string UrlFirebirdGit
        {
            // Firebird 4 installers come in three forms: the public GitHub release, copies under
            // UrlFirebird, and zip packages with the Consumer4 name.
            get { return "https://github.com/FirebirdSQL/firebird/releases/download/v4.0.2"; }
        }

        public static string InstaladorFirebird4Url86
        {
            get { return UrlFirebirdGit + "/Firebird-4.0.2.2816-0-Win32.exe"; }
        }

        public static string InstaladorFirebird4Url64
        {
            get { return UrlFirebirdGit + "/Firebird-4.0.2.2816-0-x64.exe"; }
        }

        public static string InstaladorFirebird4Url86Consumer
        {
            get { return UrlFirebird + "/Firebird-4.0.2.2816-0-Win32.exe"; }
        }

        public static string InstaladorFirebird4Url64Consumer
        {
            get { return UrlFirebird + "/Firebird-4.0.2.2816-0-x64.exe"; }
        }

        public static string InstaladorFirebird4UrlExclusivo86
        {
            get { return UrlFirebird + "/Firebird-Consumer4-Win32.zip"; }
        }

        public static string InstaladorFirebird4UrlExclusivo64
        {
            get { return UrlFirebird + "/Firebird-Consumer4-Win64.zip"; }
        }

        // NeverStop
        public static string UrlNeverstop
        {
            get { return UrlBase + "/neverstop"; }
        }
        public static string InstaladorNeverStop
        {
            get { return UrlNeverstop + "/ns.zip"; }
        }

        // CefSharp
        public static string UrlCefSharp
        {
            get { return UrlBase + "/cef"; }
        }

        public static string ObterDllCefSharp
        {
            get
            {
                string url = "";

                // Follows process bitness because libcef.dll is a native library loaded into the
                // process and must match its bitness.
                if (Environment.Is64BitProcess)
                {
                    url = UrlCefSharp + "/x64/libcef.dll";
                }
                else
                    url = UrlCefSharp + "/x86/libcef.dll";

                return url;
            }
        }

        // TeamViewer
        public static string InstaladorTeamViewer
        {
            // Like UrlFirebirdGit, this points outside UrlBase and Site, so a change to either
            // leaves it untouched.
            get { return "https://get.teamviewer.com/consumer"; }
        }

        // WhatsApp Bot
        public static string UrlWhatsAppBot
        {
            get { return UrlBase + "/whatsapp/wa.js"; }
        }

        public static string UrlWhatsAppBotPrompt
        {
            get { return UrlBase + "/whatsapp/prompt.txt"; }
        }

        public static string UrlWhatsAudioProcessing
        {
            get { return UrlBase + "/whatsapp/audio_processing.zip"; }
        }

        // Componentes Fiscais
        public static string UrlComponentesFiscalTS
        {
            get { return UrlBase + "/componente"; }
        }

        public static string InstaladorComponenteFiscalNFCeTS
        {
            // The component file names include their version strings, so a newer package means
            // editing these values.
            get { return UrlComponentesFiscalTS + "/setup_nfce_10.1.85.76.zip"; }
        }

        public static string InstaladorComponenteFiscalNFeTS
        {
            get { return UrlComponentesFiscalTS + "/setup_nfe_13.1.97.86.zip"; }
        }

        public static string InstaladorComponenteFiscalCFeSatTS
        {
            get { return UrlComponentesFiscalTS + "/setup_cfesat.zip"; }
        }
    }
}
