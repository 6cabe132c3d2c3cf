using FOG;

/// <summary>
/// Holds the cross-promotion component across scene loads.
/// </summary>
public class iasObject
{
	public static IAS ias;

	public static void insertIAS(IAS newIas)
	{
		ias = newIas;
	}
}
