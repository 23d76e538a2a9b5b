/*
 * Keeps int and Vector3 arrays in PlayerPrefs as one Base64 string and reads them back. A Set call
 * sizes the byte buffer and writes the ArrayType byte. It then has a typed converter copy each
 * element's 4-byte numbers at 1 + index × element size. A Get call decodes the string and has a
 * converter append one element per pass, taking the offset from how many elements the list already
 * holds. The typed converters reach SetValue and GetValue through the adapter classes, as
 * ArrayMarshaller and ListMarshaller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CompilerGenerated;

/// <summary>
/// These are the typed shapes of the converters; the two untyped delegates at the end are what
/// SetValue and GetValue call.
/// </summary>
public delegate void IntArrayReceiver(int[] array, byte[] bytes, int index);
public delegate void FloatArrayReceiver(float[] array, byte[] bytes, int index);
public delegate void Vector2ArrayReceiver(UnityEngine.Vector2[] array, byte[] bytes, int index);
public delegate void Vector3ArrayReceiver(UnityEngine.Vector3[] array, byte[] bytes, int index);
public delegate void QuaternionArrayReceiver(UnityEngine.Quaternion[] array, byte[] bytes, int index);
public delegate void ColorArrayReceiver(UnityEngine.Color[] array, byte[] bytes, int index);
public delegate void IntListReceiver(List<int> list, byte[] bytes);
public delegate void FloatListReceiver(List<float> list, byte[] bytes);
public delegate void Vector2ListReceiver(List<UnityEngine.Vector2> list, byte[] bytes);
public delegate void Vector3ListReceiver(List<UnityEngine.Vector3> list, byte[] bytes);
public delegate void QuaternionListReceiver(List<UnityEngine.Quaternion> list, byte[] bytes);
public delegate void ColorListReceiver(List<UnityEngine.Color> list, byte[] bytes);
public delegate void ArrayMarshaller(IList array, byte[] bytes, int index);
public delegate void ListMarshaller(IList list, byte[] bytes);

// Arrays kept in PlayerPrefs as one Base64 string: an ArrayType byte, then the values, 4 bytes a number.
[Serializable]
public class PlayerPrefsX
{
    public static bool SetIntArray(string key, int[] intArray)
    {
        return SetValue(key, intArray, ArrayType.Int32, 1, IntArrayAdapter.Adapt(ConvertFromInt));
    }

    public static bool SetVector3Array(string key, UnityEngine.Vector3[] vector3Array)
    {
        return SetValue(key, vector3Array, ArrayType.Vector3, 3, Vector3ArrayAdapter.Adapt(ConvertFromVector3));
    }

    public static int[] GetIntArray(string key)
    {
        List<int> list = new List<int>();
        GetValue(key, list, 1, IntListAdapter.Adapt(ConvertToInt));
        return list.ToArray();
    }

    public static UnityEngine.Vector3[] GetVector3Array(string key)
    {
        List<UnityEngine.Vector3> list = new List<UnityEngine.Vector3>();
        GetValue(key, list, 3, Vector3ListAdapter.Adapt(ConvertToVector3));
        return list.ToArray();
    }

    private static bool SetValue(string key, IList array, ArrayType arrayType, int vectorNumber, ArrayMarshaller convert)
    {
        // One type byte plus 4 bytes per number: two Vector3s take 1 + 2 × 3 × 4 = 25 bytes.
        byte[] bytes = new byte[1 + array.Count * vectorNumber * 4];
        bytes[0] = (byte)arrayType;
        for (int i = 0; i < array.Count; i++)
            convert(array, bytes, i);

        UnityEngine.PlayerPrefs.SetString(key, Convert.ToBase64String(bytes));
        // Returns true whenever it returns.
        return true;
    }

    private static void GetValue(string key, IList list, int vectorNumber, ListMarshaller convert)
    {
        // A key that was never set leaves the list empty, so Get returns an empty array.
        if (!UnityEngine.PlayerPrefs.HasKey(key))
            return;

        byte[] bytes = Convert.FromBase64String(UnityEngine.PlayerPrefs.GetString(key));
        // The type byte is not read back, and the element count comes from the length: 25 bytes
        // with vectorNumber 3 give (25 - 1) / 12 = 2.
        int count = (bytes.Length - 1) / (vectorNumber * 4);
        for (int i = 0; i < count; i++)
            convert(list, bytes);
    }

    private static void ConvertFromInt(int[] array, byte[] bytes, int index)
    {
        BitConverter.GetBytes(array[index]).CopyTo(bytes, 1 + index * 4);
    }

    private static void ConvertFromVector3(UnityEngine.Vector3[] array, byte[] bytes, int index)
    {
        // For element 1, x goes at 13, y at 17 and z at 21.
        BitConverter.GetBytes(array[index].x).CopyTo(bytes, 1 + index * 12);
        BitConverter.GetBytes(array[index].y).CopyTo(bytes, 5 + index * 12);
        BitConverter.GetBytes(array[index].z).CopyTo(bytes, 9 + index * 12);
    }

    // The next value to read is the one after those the list already holds.
    private static void ConvertToInt(List<int> list, byte[] bytes)
    {
        // The offsets are right only when the list starts empty, as the one from GetIntArray does.
        list.Add(BitConverter.ToInt32(bytes, 1 + list.Count * 4));
    }

    private static void ConvertToVector3(List<UnityEngine.Vector3> list, byte[] bytes)
    {
        int at = 1 + list.Count * 12;
        list.Add(new UnityEngine.Vector3(BitConverter.ToSingle(bytes, at), BitConverter.ToSingle(bytes, at + 4), BitConverter.ToSingle(bytes, at + 8)));
    }
}
