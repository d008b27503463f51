/*
 * Stores one row tied to an order by OrderId and OrderNumber, with a date, totals, payment and
 * customer fields, key and sequence strings, terminal, error text and a retry count, plus four
 * rate and total tax pairs and a breakdown of taxed, exempt and discount amounts.
 */
using System;

namespace POSData.Models;

public partial class FacturaElectronica
{
    public string Id { get; set; } = null!;

    public DateTime Fecha { get; set; }

    public string? OrderId { get; set; }

    public decimal OrderNumber { get; set; }

    public decimal? Total { get; set; }

    public string? Resultado { get; set; }

    public string? Mediopago { get; set; }

    public string? Customername { get; set; }

    public string? Customerdocument { get; set; }

    public int? Customerdoctype { get; set; }

    public string? Customeremail { get; set; }

    public string? Tipocomprobante { get; set; }

    public string? Consecutivo { get; set; }

    public string? Clave { get; set; }

    public int? Terminal { get; set; }

    public string? Errormsg { get; set; }

    /// <summary>
    /// Reintentos is a non-nullable int, so it starts at zero; nothing here changes it.
    /// </summary>
    public int Reintentos { get; set; }

    public decimal Subtotal { get; set; }

    public string? TransmitidoPor { get; set; }

    public string? CodigoActividad { get; set; }

    /// <summary>
    /// Each RateTaxN is a string while its TotalTaxN is a decimal, so the rate text is not parsed
    /// or checked against the total here.
    /// </summary>
    public string? RateTax1 { get; set; }

    public decimal TotalTax1 { get; set; }

    public string? RateTax2 { get; set; }

    public decimal TotalTax2 { get; set; }

    public string? RateTax3 { get; set; }

    public decimal TotalTax3 { get; set; }

    public string? RateTax4 { get; set; }

    public decimal TotalTax4 { get; set; }

    public decimal TotalOtroscargos { get; set; }

    public decimal TotalImpuestos { get; set; }

    public decimal Totalservgravados { get; set; }

    public decimal Totalservexentos { get; set; }

    public decimal Totalmercanciasgravadas { get; set; }

    public decimal Totalmercanciasexentas { get; set; }

    public decimal Totalgravado { get; set; }

    public decimal Totalexento { get; set; }

    public decimal Totalventa { get; set; }

    public decimal Totaldescuentos { get; set; }

    public decimal Totalventaneta { get; set; }

    /// <summary>
    /// FechaEmision is nullable unlike Fecha, so it can be null while Fecha holds DateTime.MinValue
    /// if never set.
    /// </summary>
    public DateTime? FechaEmision { get; set; }

    /// <summary>
    /// EmailEnviado and EsNotacreditoParcial are nullable bools, so each has three states: null,
    /// false and true.
    /// </summary>
    public bool? EmailEnviado { get; set; }

    public bool? EsNotacreditoParcial { get; set; }

    public string? CodigoActividadReceptor { get; set; }
}
