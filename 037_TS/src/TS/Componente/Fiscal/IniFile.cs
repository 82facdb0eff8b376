using System.Runtime.InteropServices;
using System.Text;

namespace TS.Componente.Fiscal
{
    /// <summary>
    /// Thin wrapper over the Win32 private-profile API.
    /// </summary>
    public class IniFile
    {
        public string path;

        //---------------------------------------------------------------
        // Construtor da classe IniFile - passa o caminho do arquivo Ini na inicialização da classe
        //---------------------------------------------------------------
        public IniFile(string INIPath)
        {
            // The file is not opened or checked here. Each read or write goes to the file by path.
            path = INIPath;
        }

        //---------------------------------------------------------------
        // Chama a função WritePrivateProfileString do kernel32.dll para escrever dados no arquivo Ini
        //---------------------------------------------------------------
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        //---------------------------------------------------------------
        // Chama a função GetPrivateProfileString do kernel32.dll para ler dados do arquivo Ini
        //---------------------------------------------------------------
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public void IniWriteValue(string Section, string Key, string Value)
        {
            // The return value is ignored, so a failed write goes unnoticed.
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        /// <summary>
        /// A missing section or key returns an empty string. Values longer than 254 characters are
        /// cut off because the buffer holds 255 including the terminator.
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(255);

            GetPrivateProfileString(Section, Key, "", temp, 255, this.path);

            return temp.ToString();
        }

    }
}
