/*
 * Turns typed array and list receiver callbacks into the untyped ArrayMarshaller and
 * ListMarshaller delegates, which take an IList. Adapt wraps a receiver in a new adapter and
 * returns a delegate bound to that adapter's Invoke. Calling the delegate casts the IList back to
 * the concrete array or List<T> and passes it straight to the receiver, along with the byte buffer
 * and, for arrays, the index. Int, float, Vector2, Vector3, Quaternion and Color each have one
 * array adapter and one list adapter of the same shape. Adapters share no state, and each keeps
 * only its own receiver.
 */
using System;
using System.Collections;

namespace CompilerGenerated
{
    /// <summary>
    /// The adapter holds nothing but the receiver, so it stays alive as long as the marshaller
    /// delegate that points at its Invoke.
    /// </summary>
    [Serializable]
    sealed class IntArrayAdapter
    {
        /// <summary>
        /// This is the typed callback that each Invoke forwards to; the constructor sets it and
        /// nothing here replaces it.
        /// </summary>
        protected IntArrayReceiver Receiver;

        public IntArrayAdapter(IntArrayReceiver from)
        {
            this.Receiver = from;
        }

        /// <summary>
        /// Casts the untyped list to int[] and passes bytes and index through unchanged, handing
        /// the receiver the caller's own array instance rather than a copy. An object that cannot
        /// be cast to int[] throws InvalidCastException, while null passes through as null.
        /// </summary>
        public void Invoke(IList array, byte[] bytes, int index)
        {
            Receiver((int[])array, bytes, index);
        }

        /// <summary>
        /// Each call builds a new adapter, so two Adapt calls on the same receiver yield delegates
        /// with different targets, and those delegates do not compare equal.
        /// </summary>
        public static ArrayMarshaller Adapt(IntArrayReceiver from)
        {
            return new ArrayMarshaller(new IntArrayAdapter(from).Invoke);
        }
    }

    [Serializable]
    sealed class FloatArrayAdapter
    {
        protected FloatArrayReceiver Receiver;

        public FloatArrayAdapter(FloatArrayReceiver from)
        {
            this.Receiver = from;
        }

        public void Invoke(IList array, byte[] bytes, int index)
        {
            Receiver((float[])array, bytes, index);
        }

        public static ArrayMarshaller Adapt(FloatArrayReceiver from)
        {
            return new ArrayMarshaller(new FloatArrayAdapter(from).Invoke);
        }
    }

    [Serializable]
    sealed class Vector2ArrayAdapter
    {
        protected Vector2ArrayReceiver Receiver;

        public Vector2ArrayAdapter(Vector2ArrayReceiver from)
        {
            this.Receiver = from;
        }

        public void Invoke(IList array, byte[] bytes, int index)
        {
            Receiver((UnityEngine.Vector2[])array, bytes, index);
        }

        public static ArrayMarshaller Adapt(Vector2ArrayReceiver from)
        {
            return new ArrayMarshaller(new Vector2ArrayAdapter(from).Invoke);
        }
    }

    [Serializable]
    sealed class Vector3ArrayAdapter
    {
        protected Vector3ArrayReceiver Receiver;

        public Vector3ArrayAdapter(Vector3ArrayReceiver from)
        {
            this.Receiver = from;
        }

        public void Invoke(IList array, byte[] bytes, int index)
        {
            // Vector3 arrays follow the same cast-and-forward path, and the index is neither
            // checked nor adjusted here, so the receiver owns any range rule for it.
            Receiver((UnityEngine.Vector3[])array, bytes, index);
        }

        public static ArrayMarshaller Adapt(Vector3ArrayReceiver from)
        {
            return new ArrayMarshaller(new Vector3ArrayAdapter(from).Invoke);
        }
    }

    [Serializable]
    sealed class QuaternionArrayAdapter
    {
        protected QuaternionArrayReceiver Receiver;

        public QuaternionArrayAdapter(QuaternionArrayReceiver from)
        {
            this.Receiver = from;
        }

        public void Invoke(IList array, byte[] bytes, int index)
        {
            Receiver((UnityEngine.Quaternion[])array, bytes, index);
        }

        public static ArrayMarshaller Adapt(QuaternionArrayReceiver from)
        {
            return new ArrayMarshaller(new QuaternionArrayAdapter(from).Invoke);
        }
    }

    [Serializable]
    sealed class ColorArrayAdapter
    {
        protected ColorArrayReceiver Receiver;

        public ColorArrayAdapter(ColorArrayReceiver from)
        {
            this.Receiver = from;
        }

        public void Invoke(IList array, byte[] bytes, int index)
        {
            Receiver((UnityEngine.Color[])array, bytes, index);
        }

        public static ArrayMarshaller Adapt(ColorArrayReceiver from)
        {
            return new ArrayMarshaller(new ColorArrayAdapter(from).Invoke);
        }
    }

    [Serializable]
    sealed class IntListAdapter
    {
        protected IntListReceiver Receiver;

        public IntListAdapter(IntListReceiver from)
        {
            this.Receiver = from;
        }

        /// <summary>
        /// List adapters forward only the list and the bytes; unlike the array adapters they take
        /// no index argument.
        /// </summary>
        public void Invoke(IList list, byte[] bytes)
        {
            // The object must be a List<int>, so passing an int[] or a List<float> throws
            // InvalidCastException.
            Receiver((System.Collections.Generic.List<int>)list, bytes);
        }

        /// <summary>
        /// Returns a ListMarshaller, not an ArrayMarshaller; the two are distinct delegate types
        /// and cannot be assigned to each other.
        /// </summary>
        public static ListMarshaller Adapt(IntListReceiver from)
        {
            return new ListMarshaller(new IntListAdapter(from).Invoke);
        }
    }

    [Serializable]
    sealed class FloatListAdapter
    {
        protected FloatListReceiver Receiver;

        public FloatListAdapter(FloatListReceiver from)
        {
            this.Receiver = from;
        }

        public void Invoke(IList list, byte[] bytes)
        {
            Receiver((System.Collections.Generic.List<float>)list, bytes);
        }

        public static ListMarshaller Adapt(FloatListReceiver from)
        {
            return new ListMarshaller(new FloatListAdapter(from).Invoke);
        }
    }

    [Serializable]
    sealed class Vector2ListAdapter
    {
        protected Vector2ListReceiver Receiver;

        public Vector2ListAdapter(Vector2ListReceiver from)
        {
            this.Receiver = from;
        }

        public void Invoke(IList list, byte[] bytes)
        {
            Receiver((System.Collections.Generic.List<UnityEngine.Vector2>)list, bytes);
        }

        public static ListMarshaller Adapt(Vector2ListReceiver from)
        {
            return new ListMarshaller(new Vector2ListAdapter(from).Invoke);
        }
    }

    [Serializable]
    sealed class Vector3ListAdapter
    {
        protected Vector3ListReceiver Receiver;

        public Vector3ListAdapter(Vector3ListReceiver from)
        {
            this.Receiver = from;
        }

        public void Invoke(IList list, byte[] bytes)
        {
            Receiver((System.Collections.Generic.List<UnityEngine.Vector3>)list, bytes);
        }

        public static ListMarshaller Adapt(Vector3ListReceiver from)
        {
            return new ListMarshaller(new Vector3ListAdapter(from).Invoke);
        }
    }

    [Serializable]
    sealed class QuaternionListAdapter
    {
        protected QuaternionListReceiver Receiver;

        public QuaternionListAdapter(QuaternionListReceiver from)
        {
            this.Receiver = from;
        }

        public void Invoke(IList list, byte[] bytes)
        {
            Receiver((System.Collections.Generic.List<UnityEngine.Quaternion>)list, bytes);
        }

        public static ListMarshaller Adapt(QuaternionListReceiver from)
        {
            return new ListMarshaller(new QuaternionListAdapter(from).Invoke);
        }
    }

    [Serializable]
    sealed class ColorListAdapter
    {
        protected ColorListReceiver Receiver;

        public ColorListAdapter(ColorListReceiver from)
        {
            this.Receiver = from;
        }

        public void Invoke(IList list, byte[] bytes)
        {
            // Color lists follow the same path, and the cast is a reference conversion, so the
            // receiver's changes to the list are visible to the caller.
            Receiver((System.Collections.Generic.List<UnityEngine.Color>)list, bytes);
        }

        public static ListMarshaller Adapt(ColorListReceiver from)
        {
            return new ListMarshaller(new ColorListAdapter(from).Invoke);
        }
    }
}
