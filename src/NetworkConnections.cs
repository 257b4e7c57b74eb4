using UnityEngine;

//网络连接
public class NetworkConnections
{
	//判断网络情况：有网络时返回true
	public bool JudgeNetworkConnection()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
