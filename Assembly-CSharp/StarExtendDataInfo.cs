/*
 * Carries player details to submit as extra data. The two static strings name report kinds that
 * can be placed in type, and only the first six fields start as empty strings.
 */
using UnityEngine;

public class StarExtendDataInfo
{
	public string type = string.Empty;

	public string userId = string.Empty;

	public string userName = string.Empty;

	public string userLv = string.Empty;

	public string userServerId = string.Empty;

	public string userServerName = string.Empty;

	public string userVipLv;

	public string userPartyName;

	public string userSpar;

	public static string Type_EnterGame = "Type_EnterGame";

	public static string Type_LvUp = "Type_LvUp";
}
