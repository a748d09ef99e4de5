/*
 * XML-serialized settings holding the names of order types whose kitchen orders are packed
 * automatically.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Resto.Front.Api.AutoPackingOrder.Core
{
	[Serializable]
	[XmlRoot("Config")]
	public class Config
	{
		[XmlArray("OrderTypesForAutoPacking")]
		[XmlArrayItem(typeof(string), ElementName = "Name")]
		public List<string> OrderTypesForAutoPacking { get; set; }
	}
}
