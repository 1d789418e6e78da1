/*
 * Defines three server states and a listener interface with one status-change callback per server
 * kind.
 */
using UnityEngine;

public interface SproutServerStatusListener
{
	void OnMessageServerStatusChange(ServerStatus _newStatus);
	void OnStatsServerStatusChange(ServerStatus _newStatus);
	void OnUserServerStatusChange(ServerStatus _newStatus);
}

public enum ServerStatus
{
	UNKNOWN,
	AVAILABLE,
	UNAVAILABLE
}
