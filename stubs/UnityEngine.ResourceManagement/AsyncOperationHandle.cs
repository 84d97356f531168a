// Stand-in for Unity's AsyncOperationHandle: the handle of a load that is complete when it is made (Addressables);
// yielding it in a coroutine goes straight on.
using System.Collections;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    public struct AsyncOperationHandle : IEnumerator
    {
        public AsyncOperationHandle(object result, AsyncOperationStatus status) { Result = result; Status = status; }

        public object Result { get; }
        public AsyncOperationStatus Status { get; }
        public bool IsDone { get { return Status != AsyncOperationStatus.None; } }
        public bool IsValid() { return Status != AsyncOperationStatus.None; }

        object IEnumerator.Current { get { return null; } }
        /// <summary>
        /// Unlike Addressables, whose handle keeps a coroutine waiting until the operation is done,
        /// this ends at once, even for a None status.
        /// </summary>
        bool IEnumerator.MoveNext() { return false; }
        void IEnumerator.Reset() { }
    }

    public struct AsyncOperationHandle<TObject> : IEnumerator
    {
        public AsyncOperationHandle(TObject result, AsyncOperationStatus status) { Result = result; Status = status; }

        public TObject Result { get; }
        public AsyncOperationStatus Status { get; }
        public bool IsDone { get { return Status != AsyncOperationStatus.None; } }

        object IEnumerator.Current { get { return null; } }
        bool IEnumerator.MoveNext() { return false; }
        void IEnumerator.Reset() { }

        public static implicit operator AsyncOperationHandle(AsyncOperationHandle<TObject> handle)
        {
            return new AsyncOperationHandle(handle.Result, handle.Status);
        }
    }
}
