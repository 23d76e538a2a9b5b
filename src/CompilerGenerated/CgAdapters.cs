using System;
using System.Collections;

namespace CompilerGenerated
{
    [Serializable]
    sealed class IntArrayAdapter
    {
        protected IntArrayReceiver Receiver;

        public IntArrayAdapter(IntArrayReceiver from)
        {
            this.Receiver = from;
        }

        public void Invoke(IList arg0, byte[] arg1, int arg2)
        {
            Receiver((int[])arg0, arg1, arg2);
        }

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

        public void Invoke(IList arg0, byte[] arg1, int arg2)
        {
            Receiver((float[])arg0, arg1, arg2);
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

        public void Invoke(IList arg0, byte[] arg1, int arg2)
        {
            Receiver((UnityEngine.Vector2[])arg0, arg1, arg2);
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

        public void Invoke(IList arg0, byte[] arg1, int arg2)
        {
            Receiver((UnityEngine.Vector3[])arg0, arg1, arg2);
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

        public void Invoke(IList arg0, byte[] arg1, int arg2)
        {
            Receiver((UnityEngine.Quaternion[])arg0, arg1, arg2);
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

        public void Invoke(IList arg0, byte[] arg1, int arg2)
        {
            Receiver((UnityEngine.Color[])arg0, arg1, arg2);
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

        public void Invoke(IList arg0, byte[] arg1)
        {
            Receiver((System.Collections.Generic.List<int>)arg0, arg1);
        }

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

        public void Invoke(IList arg0, byte[] arg1)
        {
            Receiver((System.Collections.Generic.List<float>)arg0, arg1);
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

        public void Invoke(IList arg0, byte[] arg1)
        {
            Receiver((System.Collections.Generic.List<UnityEngine.Vector2>)arg0, arg1);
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

        public void Invoke(IList arg0, byte[] arg1)
        {
            Receiver((System.Collections.Generic.List<UnityEngine.Vector3>)arg0, arg1);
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

        public void Invoke(IList arg0, byte[] arg1)
        {
            Receiver((System.Collections.Generic.List<UnityEngine.Quaternion>)arg0, arg1);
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

        public void Invoke(IList arg0, byte[] arg1)
        {
            Receiver((System.Collections.Generic.List<UnityEngine.Color>)arg0, arg1);
        }

        public static ListMarshaller Adapt(ColorListReceiver from)
        {
            return new ListMarshaller(new ColorListAdapter(from).Invoke);
        }
    }
}
