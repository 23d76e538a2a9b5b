using System;

/// <summary>
/// Explicit int codes fix each element type's value; renumbering or reordering changes what stored
/// values mean.
/// </summary>
[Serializable]
public enum ArrayType : int
{
    // Summary:
    //     Single-precision floating-point array
    Float = 0,
    // Summary:
    //     32-bit integer array
    Int32 = 1,
    // Summary:
    //     Boolean array
    Bool = 2,
    // Summary:
    //     String array
    String = 3,
    // Summary:
    //     UnityEngine.Vector2 array
    Vector2 = 4,
    // Summary:
    //     UnityEngine.Vector3 array
    Vector3 = 5,
    // Summary:
    //     UnityEngine.Quaternion array
    Quaternion = 6,
    // Summary:
    //     UnityEngine.Color array
    Color = 7
}
