/*
 * Maps Model enum values to the short string codes the web services take, one static switch per
 * enum; an unmatched value falls back to a default code instead of throwing.
 */
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.WebService
{
	/// <summary>
	/// Encodes Model values as the web services take them; the inverse of WebServiceDecoder.
	/// </summary>
	public static class WebServiceEncoder
	{
		/// <summary>
		/// The four redundancy levels encode as "0" to "3" in case order; any other value yields an
		/// empty string.
		/// </summary>
		public static string GetPowerRedundancy(PowerRedundancy powerRedundancy)
		{
			switch (powerRedundancy)
			{
				case PowerRedundancy.N:
					return "0";
				case PowerRedundancy.NPlusOne:
					return "1";
				case PowerRedundancy.TwoN:
					return "2";
				case PowerRedundancy.TwoNPlusOne:
					return "3";
				default:
					return "";
			}
		}

		/// <summary>
		/// Rear encodes as "B" while "R" belongs to RightRear, so codes are not simply first
		/// letters; any other position encodes as "N".
		/// </summary>
		public static string GetRackMountPosition(RackMountPosition rackMountPosition)
		{
			switch (rackMountPosition)
			{
				case RackMountPosition.Front:
					return "F";
				case RackMountPosition.Rear:
					return "B";
				case RackMountPosition.LeftRear:
					return "L";
				case RackMountPosition.RightRear:
					return "R";
				case RackMountPosition.Top:
					return "T";
				default:
					return "N";
			}
		}

		/// <summary>
		/// Single phases take "0" to "2" and combinations "3" to "6"; for example, L1_L3 gives "4".
		/// </summary>
		public static string GetPowerPhase(PowerPhase powerPhase)
		{
			switch (powerPhase)
			{
				case PowerPhase.L1:
					return "0";
				case PowerPhase.L2:
					return "1";
				case PowerPhase.L3:
					return "2";
				case PowerPhase.L1_L2:
					return "3";
				case PowerPhase.L1_L3:
					return "4";
				case PowerPhase.L2_L3:
					return "5";
				case PowerPhase.L1_L2_L3:
					return "6";
				// Unlike the other two encoders, an unmatched phase is traced before the empty
				// string is returned.
				default:
					TraceEx.WriteLine("Unknown power phase");
					return "";
			}
		}
	}
}
