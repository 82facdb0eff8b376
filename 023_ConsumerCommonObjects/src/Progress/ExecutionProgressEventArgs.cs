/*
 * Wraps a ProgressData value as standard EventArgs so progress can travel through .NET events; the
 * parameterless constructor leaves Data null.
 */
using System;

namespace Consumer.CommonObjects.Progress
{
    public class ExecutionProgressEventArgs : EventArgs
    {
        public ProgressData Data { get; set; }

        public ExecutionProgressEventArgs()
        {

        }

        public ExecutionProgressEventArgs(ProgressData data) : this()
        {
            Data = data;
        }
    }
}
