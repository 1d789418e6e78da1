/*
 * Groups one named setup: the message, stats and user server addresses, the app name and each
 * server's status.
 */
using UnityEngine;

[System.Serializable]
public struct ServerProfile
{
	public string profileName;
	public string messageServerAddress;
	public string statsServerAddress;
	public string userServerAddress;	
	public string appName;
	public ServerStatus messageServerStatus;
	public ServerStatus statsServerStatus;
	public ServerStatus userServerStatus;
}
