/*
 * Maps the XML description of a controller's parameters to classes that XmlSerializer can read.
 * Two root shapes share one element name and namespace and differ only in whether the device block
 * is Device_Sys or Device_App, so the caller picks which type to deserialize into. The device
 * block holds groups, each group holds parameters, and a separate list holds conversion entries
 * that parameters name by Conversion_ID.
 */
using System.Xml;
using System.Xml.Serialization;
using System;

namespace Drivers.Dorrevia.X10.Descriptors.Manifest {
	[XmlRoot(ElementName = "ECL_configuration", Namespace = "schema.dorrevia.com/ecl")]
	public class Configuration {
		[XmlElement(ElementName = "Device_Sys")]
		public DeviceInfo DeviceInfo { get; set; }
		/// <summary>
		/// Has no element attribute, so it binds to an element named ConversionsRoot.
		/// </summary>
		public ConversionRoot ConversionsRoot { get; set; }
	}

	[XmlRoot(ElementName = "ECL_configuration", Namespace = "schema.dorrevia.com/ecl")]
	public class AdditionalConfiguration {
		[XmlElement(ElementName = "Device_App")]
		public DeviceInfo DeviceInfo { get; set; }
		public ConversionRoot ConversionsRoot { get; set; }
	}

	public class DeviceInfo {
		[XmlAttribute]
		public string SalesNumber { get; set; }
		[XmlAttribute]
		public int ECL_SW_Version { get; set; }
		[XmlAttribute]
		public int ECL_Type { get; set; }
		[XmlElement(ElementName = "Group")]
		public Group[] Groups { get; set; }
	}

	public class Group {
		[XmlAttribute(AttributeName = "GroupNo.")]
		public int GroupNumber { get; set; }
		/// <summary>
		/// Caption takes the group's own text, while Param children fill Parameters.
		/// </summary>
		[XmlText]
		public string Caption { get; set; }
		[XmlElement(ElementName = "Param")]
		public Parameter[] Parameters { get; set; }
	}

	public class Parameter {
		[XmlAttribute]
		public ushort PNU { get; set; }
		[XmlAttribute]
		public int TypeNo { get; set; }
		[XmlAttribute]
		public string Type { get; set; }
		[XmlAttribute]
		public int Scale { get; set; }
		[XmlAttribute]
		public string Conversion_ID { get; set; }
		[XmlAttribute]
		public string Unit { get; set; }
		[XmlAttribute(AttributeName = "Descrip")]
		public string Description { get; set; }
		[XmlAttribute]
		public int Min { get; set; }
		[XmlAttribute]
		public long Max { get; set; }
		[XmlAttribute]
		public int Default_val { get; set; }
		/// <summary>
		/// Kept as text; the console parses it with Boolean.Parse, so anything other than true or
		/// false, in any letter case, throws.
		/// </summary>
		[XmlAttribute]
		public string Writable { get; set; }
		[XmlText]
		public string Caption { get; set; }
	}

	public class Conversion {
		[XmlAttribute]
		public string Conversions_ID { get; set; }
		[XmlAttribute]
		public double Conversions_Type { get; set; }
		[XmlAttribute]
		public double Conversions_LowEU { get; set; }
		[XmlAttribute]
		public double Conversions_HighEU { get; set; }
		[XmlAttribute]
		public double Conversions_LowIR { get; set; }
		[XmlAttribute]
		public double Conversions_HighIR { get; set; }
		[XmlAttribute]
		public double Conversions_Clamping { get; set; }
		[XmlAttribute]
		public double Conversions_LowClamp { get; set; }
		[XmlAttribute]
		public double Conversions_HighClamp { get; set; }
		[XmlText]
		public string Caption { get; set; }
	}

	public class ConversionRoot {
		[XmlElement(ElementName = "Conversions")]
		public Conversion[] Conversions { get; set; }
	}
}
