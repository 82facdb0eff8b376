/*
 * Extracts the folder of a service executable from a Windows service command line, optionally
 * wrapping it in single quotes. Any failure, including null or malformed input, comes back as a
 * failed response instead of an exception.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using System;

namespace Consumer.Db.Firebird
{
    public static class FbUtils
    {
        public static SingleResponse<string> ExtractServicePath(string fbServicePath, bool enclose)
        {
            SingleResponse<string> response;
            try
            {
                // ex: \"C:\Program Files\Firebird\Firebird_4_0\firebird.exe\" -s FirebirdServerDefaultInstance
                int index0 = fbServicePath.IndexOf(":") - 1;
                int index1 = -1;
                index1 = fbServicePath.IndexOf(".exe");
                if (index0 < 0 || index1 < 0)
                    throw new RuleValidationException("Conteúdo do caminho inválido.");

                // The length runs from the drive letter to the ".exe" position plus three. In the
                // example, index0 is 1, so the piece ends exactly at the final "e".
                // GetDirectoryName then keeps only the folder, so a piece that stops short of the
                // file name's end still gives the same folder.
                var serviceExePath = fbServicePath.Substring(index0, index1 + 3);
                serviceExePath = System.IO.Path.GetDirectoryName(serviceExePath);

                string modelData;
                if (enclose)
                    modelData = $"'{serviceExePath}'";
                else
                    modelData = serviceExePath;

                response = new SingleResponse<string>(modelData);
            }
            catch (Exception ex)
            {
                response = new SingleResponse<string>(ex);
            }

            return response;
        }
    }
}
