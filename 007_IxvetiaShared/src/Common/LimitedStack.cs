/*
 * A last-in-first-out stack bounded by a fixed limit, where pushing past the limit silently drops
 * the oldest element. Push, Pop, Peek and Clear lock the inner linked list, whose end is the top
 * and whose start is the oldest entry.
 */
using System;
using System.Collections.Generic;

namespace Ixvetia.Shared.Common
{
    public class LimitedStack<T>
    {
        private int _limit;
        private readonly LinkedList<T> _stack;

        public LimitedStack(int limit)
        {
            // A limit of zero or less is rejected, so the stack can always hold at least one
            // element.
            if (limit <= 0)
                throw new ArgumentException("Limit need to be grather than 0");

            this._stack = new LinkedList<T>();
            this._limit = limit;
        }

        public int Limit
        {
            get { return this._limit; }
        }

        public int Count
        {
            get { return this._stack.Count; }
        }

        /// <summary>
        /// Push element on stack.
        /// </summary>
        /// <param name="element"></param>
        public void Push(T element)
        {
            lock (this._stack)
            {
                this._stack.AddLast(element);

                // At most one element is dropped per push. Example: with limit 3, pushing a, b, c,
                // d leaves b, c, d, and Pop then returns d.
                if (this.Count > this._limit)
                    this._stack.RemoveFirst();
            }
        }

        /// <summary>
        /// Pop element from stack.
        /// </summary>
        public T Pop()
        {
            lock (this._stack)
            {
                // Popping an empty stack throws rather than returning a default value.
                if (this.Count == 0)
                    throw new InvalidOperationException("Stack is empty");

                var element = this._stack.Last.Value;
                this._stack.RemoveLast();

                return element;
            }
        }

        /// <summary>
        /// Return element from stack whitout remove.
        /// </summary>
        public T Peek()
        {
            lock (this._stack)
            {
                if (this.Count == 0)
                    throw new InvalidOperationException("Stack is empty");

                return this._stack.Last.Value;
            }
        }

        /// <summary>
        /// Clear stack.
        /// </summary>
        public void Clear()
        {
            lock (this._stack)
            {
                this._stack.Clear();
            }
        }
    }
}
