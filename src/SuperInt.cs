/*
 * Serializable pair of integers, Val and Base.
 */
using System;

[Serializable]
public class SuperInt
{
    public int Val;

    public int Base;

    public override string ToString()
    {
        return "asdfasdf";
    }
}
