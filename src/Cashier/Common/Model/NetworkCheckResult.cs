/*
 * Describes the outcome of a network check: a cancel flag, three connectivity flags, a trigger
 * reason with its description, per-check entries, system connectivity snapshots, a start time and
 * a total in milliseconds. The other types are plain data holders. NetworkCheckInfo times each
 * check with string start and end values and an int duration, while the result's total is a long.
 */
using System.Collections.Generic;
using Cashier.Common.Enums;

namespace Cashier.Common.Model;

public class NetworkCheckResult
{
    public bool IsCancel { get; set; } = false;
    
    public UserNetworkCheckInfo UserCheckResult { get; set; }

    public NetWorkCheckTriggerReson TriggerReson { get; set; }

    public string TriggerResonDesc { get; set; }
    
    public List<NetworkCheckInfo> CheckDetail { get; set; }

    public List<NetWorkStatusCom> SysComNetworkRecord { get; set; }

    public string BeginTime { get; set; }

    public long TotalMs { get; set; }
}

public class NetWorkStatusCom
{
    public string Time { get; set; }

    public bool IsConnected { get; set; }

    public bool IsConnectedToInternet { get; set; }

    public string NetworkDesc { get; set; }
}

public class UserNetworkCheckInfo
{
    public bool IsLocalConnected { get; set; }

    public bool IsNetConnected { get; set; }

    public bool IsPayConnected { get; set; }
}

public class NetworkCheckInfo
{
    public NetWorkCheckType CheckType { get; set; }

    public string Domain { get; set; }

    public string StartTime { get; set; }

    public string EndTime { get; set; }

    public int TotalMs { get; set; }

    public bool IsSucess { get; set; }

    public string Message { get; set; }
}
