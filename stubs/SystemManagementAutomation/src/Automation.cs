// Stand-in for System.Management.Automation (Windows PowerShell 5), which does not run under Mono.
// Only the members PSExecution uses; opening a runspace fails, so no script ever runs here.
using System;
using System.Collections.ObjectModel;

namespace System.Management.Automation
{
    public class PSObject
    {
        public object ImmediateBaseObject { get; }

        public PSObject(object obj)
        {
            ImmediateBaseObject = obj;
        }

        public override string ToString() => ImmediateBaseObject?.ToString() ?? string.Empty;
    }

    public class ErrorRecord
    {
    }
}

namespace System.Management.Automation.Runspaces
{
    public enum PipelineResultTypes
    {
        None = 0,
        Output = 1,
        All = 7
    }

    public class CommandParameter
    {
        public string Name { get; }
        public object Value { get; }

        public CommandParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }
    }

    public class CommandParameterCollection : Collection<CommandParameter>
    {
    }

    public class Command
    {
        public string CommandText { get; }
        public bool IsScript { get; }
        public CommandParameterCollection Parameters { get; } = new CommandParameterCollection();

        public Command(string command, bool isScript)
        {
            CommandText = command;
            IsScript = isScript;
        }

        /// <summary>
        /// The body is empty here. In PowerShell, this merges the command's results of the first
        /// kind, such as errors, into the second kind of stream.
        /// </summary>
        public void MergeMyResults(PipelineResultTypes myResult, PipelineResultTypes toResult)
        {
        }
    }

    public class CommandCollection : Collection<Command>
    {
    }

    public class Pipeline
    {
        public CommandCollection Commands { get; } = new CommandCollection();

        /// <summary>
        /// This throws even without a runspace, where PowerShell runs the pipeline's commands and
        /// returns their output objects.
        /// </summary>
        public Collection<PSObject> Invoke() => throw new PlatformNotSupportedException("PowerShell não está disponível nesta máquina.");
    }

    public class Runspace
    {
        public void Open() => throw new PlatformNotSupportedException("PowerShell não está disponível nesta máquina.");

        public void Close()
        {
        }

        public Pipeline CreatePipeline() => new Pipeline();
    }

    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace() => new Runspace();
    }
}
