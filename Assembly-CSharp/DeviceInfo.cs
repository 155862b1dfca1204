/*
 * Plain container for device description strings, with a private native function imported from
 * code linked into the player itself.
 */
using UnityEngine;  
using System.Runtime.InteropServices;    

public class DeviceInfo  {
	public string deviceid;
	public string SystemHardward;
	public string SystemSoftware;
	public string resolution;
	public string network;
	public string TelcomOper;


	[DllImport("__Internal")]    
	private static extern string E_GetDeviceInfo();    
}
