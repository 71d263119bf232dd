/*
 * Named stat whose Value feeds CivObj's stat average.
 */
using System;

[Serializable]
public class Stat
{
    public string id;

    public int Value;

    public Stat(string Id)
    {
        this.id = Id;
    }
}
