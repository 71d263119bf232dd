/*
 * Prerequisite pairing a required object id with a needed amount.
 */
using System;

[Serializable]
public class Req
{
    public string id;

    public int Amount;

    public Req(string Id, int Amount)
    {
        this.id = Id;
        this.Amount = Amount;
    }
}
