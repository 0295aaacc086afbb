/*
 * Plain holder of a type and its list of open-time strings.
 */
using System.Collections.Generic;

public class S_PVPConfigItem
{
     public int type;
     public List<string> openTime;
}
