/*
 * Runs PowerShell script text in a fresh runspace with named parameters and returns each pipeline
 * object as text. An entry is flagged as an error when it wraps an ErrorRecord, and the start and
 * end times are recorded. ExecuteScriptContent turns any error entry into a failed SingleResponse
 * that still carries the output, and turns exceptions into a failed response. PSExecutionResponse
 * and PSOutput hold the data passed back.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace Consumer.Utils.WindowsDesktop.PS
{
    public class PSExecution
    {
        private readonly ILogger logger;
        public PSExecution(ILogger logger)
        {
            this.logger = logger;
        }

        private PSExecutionResponse ExecuteInternal(string scriptContent, Dictionary<string, object> scriptParams, bool report)
        {
            PSExecutionResponse psResponse = new PSExecutionResponse(DateTime.Now);

            if (report)
                logger?.WriteInfo("Início:" + psResponse.StartedAt);

            // The true argument makes the Command treat scriptContent as script text rather than a
            // command name.
            Command psCommand = new Command(scriptContent, true);
            Collection<PSObject> psObjects;

            // scriptParams must not be null; each entry becomes a named parameter, so an entry
            // "Pasta" => "X" is passed as -Pasta X.
            foreach (var item in scriptParams)
            {
                CommandParameter testSpecParm = new CommandParameter(item.Key, item.Value);
                psCommand.Parameters.Add(testSpecParm);
            }

            // A new runspace on each call means no variables or modules carry over between
            // executions.
            Runspace runspace = RunspaceFactory.CreateRunspace();
            runspace.Open();

            Pipeline pipeline = runspace.CreatePipeline();

            pipeline.Commands.Add(psCommand);
            // Merging all result streams into output makes error records come back in psObjects,
            // which is what the ErrorRecord test below relies on.
            pipeline.Commands[0].MergeMyResults(PipelineResultTypes.All, PipelineResultTypes.Output);
            psObjects = pipeline.Invoke();

            runspace.Close();
            psResponse.FinishedAt = DateTime.Now;

            if (report)
                logger?.WriteInfo("Término:" + psResponse.FinishedAt);

            psResponse.Output = new List<PSOutput>();

            foreach (PSObject psObject in psObjects)
            {
                var psOutput = new PSOutput { Content = psObject.ToString(), IsError = false };

                // detect whether the object is an error record
                object baseObject = psObject.ImmediateBaseObject;
                // ImmediateBaseObject unwraps the PSObject, so the type test sees the underlying
                // .NET object.
                if (baseObject is ErrorRecord)
                {
                    psOutput.IsError = true;
                }

                psResponse.Output.Add(psOutput);
            }

            return psResponse;
        }

        public SingleResponse<PSExecutionResponse> ExecuteScriptContent(string scriptContent, Dictionary<string, object> scriptParams, bool report)
        {
            bool hasError = false;
            SingleResponse<PSExecutionResponse> result;
            try
            {
                PSExecutionResponse resposta = ExecuteInternal(scriptContent, scriptParams, report);

                //No script PS, caso tenha erros (lançar a mensagem de erro usando write-error),
                //O PS lança o erro e aborta execução, caso tenha tudo ok(tipo da saída Output é sempre String),
                //caso não tenha erros(saída Output é para imprimir qualquer string "output" completa, tabela, 
                //lista ou gráfico na tela).
                if (resposta.Output != null)
                {
                    // A single error entry is enough to mark the whole run as failed.
                    hasError = resposta.Output.Any(x => x.IsError);
                }

                if (hasError)
                {
                    // The failed response still carries resposta, so callers can read the error
                    // text and the rest of the output.
                    result = new SingleResponse<PSExecutionResponse>(
                        false,
                        "Ocorreu algum erro na execução do script PS.",
                        resposta);
                }
                else
                {
                    result = new SingleResponse<PSExecutionResponse>(resposta);
                }

            } catch (Exception e)
            {
                logger?.WriteException(e);
                // A terminating script error thrown by Invoke also ends up here, as a failed
                // response with no output.
                result = new SingleResponse<PSExecutionResponse>(e);
            }


            return result;

        }
    }

    public class PSExecutionResponse
    {
        /// <summary>
        /// Data/Hora que foi iniciado a execução.
        /// </summary>
        public DateTime? StartedAt { get; set; }
        /// <summary>
        /// Data/Hora que foi encerrado a execução.
        /// </summary>
        public DateTime? FinishedAt { get; set; }
        public bool HasExited { get; set; }
        public int ExitCode { get; set; }
        /// <summary>
        /// This stays null until ExecuteInternal fills it, which is why ExecuteScriptContent checks
        /// for null.
        /// </summary>
        public List<PSOutput> Output { get; set; }

        /// <summary>
        /// This stamps the current time; ExecuteInternal uses the other overload with its own
        /// DateTime.Now.
        /// </summary>
        public PSExecutionResponse()
        {
            StartedAt = DateTime.Now;
        }

        public PSExecutionResponse(DateTime starting)
        {
            StartedAt = starting;
        }
    }

    public class PSOutput
    {
        public string Content { get; set; }
        public bool IsError { get; set; }
    }
}
