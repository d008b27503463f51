/*
 * Defines Note, a store-scoped text with an optional numeric type.
 */
namespace POSData.Models;

public partial class Note
{
    public string NoteId { get; set; } = null!;

    public string StoreId { get; set; } = null!;

    public int? TypeId { get; set; }

    public string? NoteDesc { get; set; }
}
