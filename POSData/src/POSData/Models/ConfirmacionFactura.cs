/*
 * Stores one confirmation row keyed by Id and a required Clave, with two required dates, a
 * required Tipocomprobante string, an int Estado, many optional text fields and a long set of
 * decimal totals. All decimal fields here are non-nullable, so any left unset read as zero rather
 * than null.
 */
using System;

namespace POSData.Models;

public partial class ConfirmacionFactura
{
    public string Id { get; set; } = null!;

    public string Clave { get; set; } = null!;

    public string? ConsecutivoFactura { get; set; }

    /// <summary>
    /// FechaConfirmacion and FechaEmision are non-nullable DateTime values, so if never set they
    /// hold DateTime.MinValue rather than null.
    /// </summary>
    public DateTime FechaConfirmacion { get; set; }

    public DateTime FechaEmision { get; set; }

    public string Tipocomprobante { get; set; } = null!;

    public string? Document0Emisor { get; set; }

    public string? NombreEmisor { get; set; }

    public decimal TotalFactura { get; set; }

    public decimal TotalImpuesto { get; set; }

    public string? ConsecutivoConfirmacion { get; set; }

    public int Estado { get; set; }

    public string? DetalleMensaje { get; set; }

    public string? CodigoActividad { get; set; }

    public string? CondicionImpuesto { get; set; }

    public decimal MontoImpuestoAcreditar { get; set; }

    public decimal MontoGastoAplicable { get; set; }

    public string? CedulaReceptor { get; set; }

    public string? Resultado { get; set; }

    public string? Errormsg { get; set; }

    public string? Xmlfilename { get; set; }

    /// <summary>
    /// Impuesto1 through Impuesto13 are separate fields; nothing here ties them to TotalImpuesto or
    /// to each other.
    /// </summary>
    public decimal Impuesto1 { get; set; }

    public decimal Impuesto2 { get; set; }

    public decimal Impuesto4 { get; set; }

    public decimal Impuesto8 { get; set; }

    public decimal Impuesto13 { get; set; }

    public decimal Totalservgravados { get; set; }

    public decimal Totalservexentos { get; set; }

    public decimal Totalmercanciasgravadas { get; set; }

    public decimal Totalmercanciasexentas { get; set; }

    public decimal Totalgravado { get; set; }

    public decimal Totalexento { get; set; }

    public decimal Totalventa { get; set; }

    public decimal Totaldescuentos { get; set; }

    public decimal Totalventaneta { get; set; }

    public decimal Totalotroscargos { get; set; }

    public string? CodigoActividadReceptor { get; set; }

    public string? CodigoMoneda { get; set; }

    /// <summary>
    /// TipoCambio and TotalMonedaExtrangera start at zero while CodigoMoneda may be null, so an
    /// unset currency leaves both figures at zero.
    /// </summary>
    public decimal TipoCambio { get; set; }

    public decimal TotalMonedaExtrangera { get; set; }
}
