using System;

/// <summary>
/// A prerequisite: Amount of the object with this id.
/// </summary>
[Serializable]
public class Req
{
    public string id;

    public int Amount;

    public Req(string i, int a)
    {
        this.id = i;
        this.Amount = a;
    }
}
