/*
 * Plain holder for one parsed line-detail element; GetLineaDetalleList fills it, leaving numbers 0
 * and strings null when absent.
 */
namespace POSBusiness.Helpers
{
	public class LineaDetalle
	{
		public int NumeroLinea { get; set; }
		public decimal Cantidad { get; set; }
		public string UnidadMedida { get; set; }
		public string Detalle { get; set; }
		public decimal PrecioUnitario { get; set; }
		public decimal MontoTotal { get; set; }
		public decimal SubTotal { get; set; }
		public decimal MontoImpuesto { get; set; }
		public decimal MontoTotalLinea { get; set; }
	}
}
