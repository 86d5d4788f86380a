namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// The radio types, with the native device type numbers
	/// </summary>
	public enum RadioDeviceType
	{
		Wifi = 1,
		Phone = 2,
		Bluetooth = 3
	}

	/// <summary>
	/// The radio states, with the native state numbers
	/// </summary>
	public enum RadioDeviceState
	{
		RadioOff = 0,
		RadioOn = 1
	}
}
