/*
 * Checks that NotaCreditoViewModel, built from a path to a credit-note XML file in the test
 * output's Data folder, exposes the issuer, customer, payment, lines, total, reason and both keys.
 * A path with no file gives an empty model instead of an exception, and a file missing its Clave
 * element makes the constructor throw.
 */
using POS.Shared.ViewModels;

namespace POS.Shared.Tests;

public class NotaCreditoViewModelTests
{
	[Fact]
	public void ReadsCreditNote()
	{
		var vm = new NotaCreditoViewModel(Path.Combine(AppContext.BaseDirectory, "Data", "NotaCredito.xml"));
		Assert.Equal("00100001030000000012", vm.Consecutivo);
		Assert.Equal("Tarjeta", vm.MedioPago);
		Assert.Equal("Soda La Esquina S.A.", vm.NombreEmisor);
		Assert.Equal("3101234567", vm.NumeroIdentificacionEmisor);
		Assert.Equal("Ana Mora", vm.NombreCliente);
		Assert.Equal(2, vm.ItemList.Count);
		Assert.Equal(("Casado con pollo", 2m, 6780m), (vm.ItemList[0].Detalle, vm.ItemList[0].Cantidad, vm.ItemList[0].MontoTotalLinea));
		Assert.Equal(("Agua embotellada", 1m, 1000m), (vm.ItemList[1].Detalle, vm.ItemList[1].Cantidad, vm.ItemList[1].MontoTotalLinea));
		// The total equals the two line totals, 6780 + 1000.
		Assert.Equal(7780m, vm.TotalComprobante);
		Assert.Equal("Anula factura por devolución", vm.Razon);
		Assert.Equal("50601012400310123456700100001030000000012199999999", vm.ClaveComprobante);
		Assert.Equal("50631122300310123456700100001010000000045199999999", vm.ClaveComprobanteReferencia);
	}

	[Fact]
	public void MissingFileLeavesItEmpty()
	{
		var vm = new NotaCreditoViewModel(Path.Combine(AppContext.BaseDirectory, "Data", "NoExiste.xml"));
		Assert.Null(vm.Consecutivo);
		Assert.Empty(vm.ItemList);
	}

	[Fact]
	public void IncompleteFileIsReportedToTheCaller()
	{
		string xml = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "NotaCredito.xml"));
		string path = Path.Combine(Path.GetTempPath(), "NotaCreditoSinClave.xml");
		// The edited copy goes to the temp folder, so the shared sample file stays intact for the
		// other tests.
		File.WriteAllText(path, xml.Replace("<Clave>50601012400310123456700100001030000000012199999999</Clave>", ""));
		Assert.ThrowsAny<Exception>(() => new NotaCreditoViewModel(path));
	}
}
