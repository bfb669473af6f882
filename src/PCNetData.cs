/*
 * Small network message classes, each carrying a player id with one payload, plus a separate
 * query-flag request.
 */
using UnityEngine;

using ExitGames.Client.Photon;

public class NetBase  
{
	public int puid;
};

public class NetIntMsg : NetBase
{
    public int iMsg;
};

public class NetStringMsg : NetBase
{
    public string strMsg;
};

public class NetMakePlayer : NetBase
{
    public string nickName;
};



//! Data 쿼리 요청
public class NetQueryData
{
    public int queryFlag;

}  // End of NetQueryData []
