// Stand-in for the promise library: a promise settles once, and its callbacks run when it has settled.
using System;

namespace Promises
{
    public class Promise<T>
    {
        private bool _settled;
        private T _value;
        private Exception _error;
        private Action<T> _onResolved;
        private Action<Exception> _onRejected;

        public void Resolve(T value)
        {
            _value = value;
            _settled = true;
            Run();
        }

        public void Reject(Exception error)
        {
            _error = error;
            _settled = true;
            Run();
        }

        public void QueueOnMainThread(Action<T> onResolved, Action<Exception> onRejected)
        {
            _onResolved = onResolved;
            _onRejected = onRejected;
            Run();
        }

        private void Run()
        {
            if (!_settled || _onResolved == null)
            {
                return;
            }
            if (_error != null)
            {
                _onRejected(_error);
            }
            else
            {
                _onResolved(_value);
            }
        }
    }
}
