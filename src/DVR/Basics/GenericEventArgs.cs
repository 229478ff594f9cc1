/*
 * Event arguments that carry one value of any type.
 */
using System;

namespace DVR.Basics
{
    public class GenericEventArgs<T> : EventArgs
    {
        public GenericEventArgs(T value) { Value = value; }

        public T Value { get; }
    }
}
