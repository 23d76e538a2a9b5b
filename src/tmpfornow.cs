/*
 * Serializable pair of a name and a two-slot Transform array.
 */
using System;

[Serializable]
public class tmpfornow
{
    public UnityEngine.Transform[] Custom;
    public string name;
    public tmpfornow()
    {
        Custom = new UnityEngine.Transform[2];
    }
}
