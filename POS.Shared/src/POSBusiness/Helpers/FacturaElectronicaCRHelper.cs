/*
 * Reads XML line-detail nodes into LineaDetalle objects and maps payment codes to display text,
 * using lenient parsing so missing data never throws.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace POSBusiness.Helpers
{
	public static class FacturaElectronicaCRHelper
	{
		/// <summary>
		/// Each node becomes one entry in input order. Missing or unparsable numbers become 0, and
		/// missing text elements become null. MontoImpuesto is read from the Monto child of the
		/// Impuesto element.
		/// </summary>
		public static List<LineaDetalle> GetLineaDetalleList(XmlNodeList lineaDetalles)
		{
			var list = new List<LineaDetalle>();
			foreach (XmlNode node in lineaDetalles)
			{
				list.Add(new LineaDetalle
				{
					NumeroLinea = int.TryParse(node["NumeroLinea"]?.InnerText, out var n) ? n : 0,
					Cantidad = Dec(node["Cantidad"]),
					UnidadMedida = node["UnidadMedida"]?.InnerText,
					Detalle = node["Detalle"]?.InnerText,
					PrecioUnitario = Dec(node["PrecioUnitario"]),
					MontoTotal = Dec(node["MontoTotal"]),
					SubTotal = Dec(node["SubTotal"]),
					MontoImpuesto = Dec(node["Impuesto"]?["Monto"]),
					MontoTotalLinea = Dec(node["MontoTotalLinea"])
				});
			}
			return list;
		}

		public static string GetMedioPago(string code)
		{
			// The code is trimmed first, so " 02 " gives "Tarjeta"; null or any unknown code gives
			// "Otros".
			switch (code?.Trim())
			{
				case "01": return "Efectivo";
				case "02": return "Tarjeta";
				case "03": return "Cheque";
				case "04": return "Transferencia - depósito bancario";
				case "05": return "Recaudado por terceros";
				default: return "Otros";
			}
		}

		/// <summary>
		/// Parses with the invariant culture, so "1234.50" reads as 1234.50 whatever the machine's
		/// locale; a null node or bad text yields 0.
		/// </summary>
		private static decimal Dec(XmlNode node) =>
			decimal.TryParse(node?.InnerText, NumberStyles.Number, CultureInfo.InvariantCulture, out var d) ? d : 0m;
	}
}
