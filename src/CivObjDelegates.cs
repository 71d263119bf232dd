/// <summary>
/// Delegate shapes for CivObj's replaceable text, formula, initialisation and reset behaviours.
/// </summary>
public delegate string DGString();

public delegate Super DGSuper();

public delegate void DGVoidInt(int value);

public delegate int DGInt();

public delegate float DGFloat();

public delegate void DGVoid();

public delegate Super DGSuperInt(int value);
