using System.Collections.Generic;

/// <summary>
/// The red-black war trend detail push.
/// blackPercent is a fraction (0.45 shows as 45%).
/// </summary>
public class S_RBOutComeDetail
{
	public float blackPercent;
	public List<S_RBWarOutComeItem> outCome;
	public List<S_RBOutComeRowItem> outComeRow;
}

/// <summary>
/// A run of count wins by one side: type 0 is black, any other red.
/// </summary>
public class S_RBOutComeRowItem
{
	public int type;
	public int count;
}
