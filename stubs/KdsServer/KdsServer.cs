// Stand-in for the kitchen display (KDS) server, which is another program.
// It accepts POST /api/orders with a kitchen order (POS.Shared.Kds.KitchenOrder) as JSON,
// keeps what it received, logs a line per order and lists the orders on GET /api/orders.
using System.Net;
using System.Text;
using System.Text.Json;

public sealed class KdsServer : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly List<JsonElement> _orders = new();

    public List<JsonElement> Orders { get { lock (_orders) return new List<JsonElement>(_orders); } }

    public static KdsServer Start(string address)
    {
        var server = new KdsServer();
        server._listener.Prefixes.Add($"http://{address.TrimEnd('/')}/");
        server._listener.Start();
        _ = Task.Run(server.Serve);
        return server;
    }

    private async Task Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await _listener.GetContextAsync(); }
            catch (Exception) when (!_listener.IsListening) { return; }
            try { Handle(context); }
            catch (Exception e) { Console.Error.WriteLine($"KDS request failed: {e.Message}"); }
            finally { context.Response.Close(); }
        }
    }

    private void Handle(HttpListenerContext context)
    {
        var request = context.Request;
        var response = context.Response;
        if (request.Url?.AbsolutePath.TrimEnd('/') != "/api/orders") { response.StatusCode = 404; return; }
        if (request.HttpMethod == "GET") { Reply(response, 200, JsonSerializer.Serialize(Orders)); return; }
        if (request.HttpMethod != "POST") { response.StatusCode = 405; return; }

        using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
        var body = reader.ReadToEnd();
        JsonElement order;
        try { order = JsonSerializer.Deserialize<JsonElement>(body); }
        catch (JsonException) { Reply(response, 400, "{\"error\":\"invalid JSON\"}"); return; }

        lock (_orders) _orders.Add(order);
        var items = Property(order, "Items") is { ValueKind: JsonValueKind.Array } list ? list.GetArrayLength() : 0;
        Console.WriteLine($"KDS order received: ticket {Property(order, "TicketNumber")} for station {Property(order, "KdsStationAlias")}, {items} items");
        Reply(response, 201, order.GetRawText());
    }

    private static JsonElement? Property(JsonElement element, string name) =>
        element.ValueKind == JsonValueKind.Object
            ? element.EnumerateObject().Where(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                .Select(p => (JsonElement?)p.Value).FirstOrDefault()
            : null;

    private static void Reply(HttpListenerResponse response, int status, string json)
    {
        response.StatusCode = status;
        response.ContentType = "application/json; charset=utf-8";
        var bytes = Encoding.UTF8.GetBytes(json);
        response.OutputStream.Write(bytes);
    }

    public void Stop()
    {
        if (_listener.IsListening) _listener.Stop();
        _listener.Close();
    }

    public void Dispose() => Stop();

    public static void Main(string[] args)
    {
        var address = new[] { args.FirstOrDefault(), Environment.GetEnvironmentVariable("KdsServerAddress") }
            .FirstOrDefault(a => !string.IsNullOrWhiteSpace(a)) ?? "127.0.0.1:5081";
        using var server = Start(address);
        Console.WriteLine($"KDS stand-in listening on http://{address}/ (Ctrl+C to stop)");
        var stopped = new ManualResetEventSlim();
        Console.CancelKeyPress += (_, e) => { e.Cancel = true; stopped.Set(); };
        stopped.Wait();
    }
}
