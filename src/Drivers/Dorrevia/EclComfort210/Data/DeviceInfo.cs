/*
 * Holds identifying text for one controller (model, firmware, hardware, serial, build and
 * application), each field starting empty rather than null.
 */
namespace Drivers.Dorrevia.EclComfort210.Data {
	internal class DeviceInfo {
		public string Model = string.Empty;
		public string FullModelName = string.Empty;
		public string FirmwareVersion = string.Empty;
		public string HardwareVersion = string.Empty;
		public string SerialNumber = string.Empty;
		public string BuildNumber = string.Empty;
		public string Application = string.Empty;
	}
}
