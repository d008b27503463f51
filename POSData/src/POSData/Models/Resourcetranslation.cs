/*
 * Holds one translated text identified by language code and key, optionally scoped to a store
 * through a nullable StoreId.
 */
namespace POSData.Models;

public class Resourcetranslation
{
    public string Id { get; set; } = null!;
    public string? StoreId { get; set; }
    public string Languagecode { get; set; } = null!;
    public string Key { get; set; } = null!;
    public string Textvalue { get; set; } = null!;
    public string? Description { get; set; }
}
