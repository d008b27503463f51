/*
 * Builds a display model of a credit note from an electronic invoice XML file on disk. The
 * constructor does all the work: it loads the document, turns the LineaDetalle elements into items
 * through FacturaElectronicaCRHelper, and copies issuer, receiver, totals and reference data into
 * plain properties. Each value comes from the first element with the given tag anywhere in the
 * document.
 */
using POSBusiness.Helpers;
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Collections.ObjectModel;

namespace POS.Shared.ViewModels
{
	public class NotaCreditoViewModel
	{
		public string Consecutivo { get; set; }
		public string Fecha { get; set; }
		public string MedioPago { get; set; }

		public string NombreEmisor { get; set; }
		public string NumeroIdentificacionEmisor { get; set; }
		public string EmailEmisor { get; set; }
		public string DireccionEmisor { get; set; }

		public string NombreCliente { get; set; }
		public string NumeroIdentificacionCliente { get; set; }
		public string EmailCliente { get; set; }

		public decimal TotalDescuentos { get; set; }
		public decimal TotalVentaNeta { get; set; }
		public decimal TotalImpuesto { get; set; }
		public decimal TotalOtrosCargos { get; set; }
		public decimal TotalComprobante { get; set; }

		public string Razon { get; set; }
		public string ConsecutivoFooter { get; set; }
		public string ClaveComprobante { get; set; }
		public string ClaveComprobanteReferencia { get; set; }

		/// <summary>
		/// Starts empty, so a model built from a missing file still exposes a usable, bindable
		/// list.
		/// </summary>
		public ObservableCollection<LineaDetalle> ItemList { get; set; } = new ObservableCollection<LineaDetalle>();

        public NotaCreditoViewModel(string xmlPath)
        {
            try
            {
				var FacturaXML = new XmlDocument();
				// A missing file is not an error: the constructor returns early, leaving strings
				// null, totals at zero and ItemList empty.
				if (!File.Exists(xmlPath)) {
					return;
				}
				FacturaXML.Load(xmlPath);
				var lineaDetalles = FacturaXML.GetElementsByTagName("LineaDetalle");
				ItemList = new ObservableCollection<LineaDetalle>(FacturaElectronicaCRHelper.GetLineaDetalleList(lineaDetalles));
				
				// Required elements are read without checks; if one is absent, the [0] lookup
				// yields null and the InnerText access throws, ending construction.
				Consecutivo = FacturaXML.GetElementsByTagName("NumeroConsecutivo")[0].InnerText;
				// The emission date is parsed and reformatted with the current culture, so its
				// display text depends on the machine's settings.
				Fecha = System.Convert.ToDateTime(FacturaXML.GetElementsByTagName("FechaEmision")[0].InnerText).ToString();
				MedioPago = FacturaElectronicaCRHelper.GetMedioPago(FacturaXML.GetElementsByTagName("MedioPago")[0].InnerText);

				NombreEmisor = FacturaXML.GetElementsByTagName("Emisor")[0]["Nombre"].InnerText;
				
				NumeroIdentificacionEmisor = FacturaXML.GetElementsByTagName("Emisor")[0]["Identificacion"]["Numero"].InnerText;
				EmailEmisor = FacturaXML.GetElementsByTagName("Emisor")[0]["CorreoElectronico"].InnerText;
				DireccionEmisor = FacturaXML.GetElementsByTagName("Emisor")[0]["Ubicacion"]["OtrasSenas"].InnerText;
				// The receiver is optional: with no Receptor element the three client fields stay
				// null, and with one, each missing child becomes N/A.
				if (FacturaXML.GetElementsByTagName("Receptor")[0] != null)
				{
					NombreCliente = FacturaXML.GetElementsByTagName("Receptor")[0]["Nombre"] != null ? FacturaXML.GetElementsByTagName("Receptor")[0]["Nombre"].InnerText : "N/A";
					NumeroIdentificacionCliente = FacturaXML.GetElementsByTagName("Receptor")[0]["Identificacion"] != null ? FacturaXML.GetElementsByTagName("Receptor")[0]["Identificacion"]["Numero"].InnerText : "N/A";
					EmailCliente = FacturaXML.GetElementsByTagName("Receptor")[0]["CorreoElectronico"] != null ? FacturaXML.GetElementsByTagName("Receptor")[0]["CorreoElectronico"].InnerText : "N/A";
				}

				// Amounts are parsed with the invariant culture, so a period is always the decimal
				// separator; 1500.50 reads as 1500.50 even where the machine's culture uses a
				// comma.
				TotalVentaNeta = System.Convert.ToDecimal(FacturaXML.GetElementsByTagName("ResumenFactura")[0]["TotalVentaNeta"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
				TotalDescuentos = System.Convert.ToDecimal(FacturaXML.GetElementsByTagName("ResumenFactura")[0]["TotalDescuentos"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
				TotalImpuesto = System.Convert.ToDecimal(FacturaXML.GetElementsByTagName("ResumenFactura")[0]["TotalImpuesto"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
				TotalOtrosCargos = System.Convert.ToDecimal(FacturaXML.GetElementsByTagName("ResumenFactura")[0]["TotalOtrosCargos"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
				TotalComprobante = System.Convert.ToDecimal(FacturaXML.GetElementsByTagName("ResumenFactura")[0]["TotalComprobante"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
				
				Razon = FacturaXML.GetElementsByTagName("InformacionReferencia")[0]["Razon"].InnerText;
				// Holds the same consecutive number as Consecutivo, read again for the footer.
				ConsecutivoFooter = FacturaXML.GetElementsByTagName("NumeroConsecutivo")[0].InnerText;
				ClaveComprobante = FacturaXML.GetElementsByTagName("Clave")[0].InnerText;
				// The referenced document's number comes from InformacionReferencia, the same
				// element that supplies Razon.
				ClaveComprobanteReferencia = FacturaXML.GetElementsByTagName("InformacionReferencia")[0]["Numero"].InnerText;
			}
            catch (Exception)
            {
                // Any lookup or parse failure reaches the caller unchanged.
                throw;
            }
        }
	}
}
