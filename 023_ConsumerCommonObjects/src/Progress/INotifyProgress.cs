using System;

namespace Consumer.CommonObjects.Progress
{
    /// <summary>
    /// Exposes one Report method for progress values of type T.
    /// </summary>
    public interface INotifyProgress<T>
    {
        void Report(T value);
    }

    /// <summary>
    /// Progress reported as ProgressData.
    /// </summary>
    public interface INotifyProgress : INotifyProgress<ProgressData>
    {
    }
}
