// Stand-in for Boo's Boo.Lang.GenericGenerator<T> and GenericGeneratorEnumerator<T>: base classes of compiled generators.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
    public abstract class GenericGenerator<T> : IEnumerable<T>
    {
        public abstract IEnumerator<T> GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>, IEnumerator
    {
        protected int _state;
        protected T _current;

        public T Current
        {
            get { return _current; }
        }

        object IEnumerator.Current
        {
            get { return _current; }
        }

        public abstract bool MoveNext();

        public void Reset()
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
        }

        protected bool Yield(int state, T value)
        {
            _state = state;
            _current = value;
            return true;
        }

        protected bool YieldDefault(int state)
        {
            _state = state;
            _current = default(T);
            return true;
        }
    }
}
