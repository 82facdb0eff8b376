/*
 * Appends one block to a UTF-8 text file, creating the file if it is missing. The block is a
 * timestamp line followed by every item. Any exception is caught and returned in the response
 * rather than thrown.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using CALVONO.Common.Extensions;
using System;
using System.IO;
using System.Text;

namespace Consumer.Logs.Text
{
    public class TextLogSimple
    {
        private string filePath;
        public TextLogSimple(string filePath)
        {
            this.filePath = filePath;
        }

        public IExecutionResponse Write(string[] itens)
        {
            IExecutionResponse response;
            var data = DateTime.Now.ToStringUniversal();
            try
            {
                using var sw = new StreamWriter(filePath, true, Encoding.UTF8);

                sw.WriteLine(data);
                foreach (var item in itens)
                {
                    // WriteLine adds a second line break after this one, so items {"a","b"} are
                    // written as "a", an empty line, "b", an empty line.
                    var line = item + Environment.NewLine;
                    sw.WriteLine(line);
                }
                response = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(ex);
            }
            return response;
        }
    }
}
