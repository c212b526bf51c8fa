// Stand-in for Windows.Foundation (Windows Runtime): the async operation and typed event handler
// that the Bluetooth stand-in hands out. Operations run at once, on the caller's thread.
using System;

namespace Windows.Foundation
{
    public enum AsyncStatus
    {
        Started,
        Completed,
        Error,
    }

    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    public interface IAsyncOperation<TResult>
    {
        AsyncStatus Status { get; }
        TResult GetResults();
    }

    internal class AsyncOperation<TResult> : IAsyncOperation<TResult>
    {
        private readonly TResult result;
        private readonly Exception error;

        public AsyncOperation(Func<TResult> work)
        {
            Status = AsyncStatus.Started;
            try
            {
                result = work();
                Status = AsyncStatus.Completed;
            }
            catch (Exception ex)
            {
                error = ex;
                Status = AsyncStatus.Error;
            }
        }

        public AsyncStatus Status { get; private set; }

        public TResult GetResults()
        {
            if (error != null)
            {
                throw error;
            }
            return result;
        }
    }
}
