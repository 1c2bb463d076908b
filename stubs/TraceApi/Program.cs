// Stand-in for the two public trace services that BaseHttpService calls: the domestic one (XML)
// and the imported one (JSON). It is reached as an HTTP proxy, so the app keeps its URLs; it routes
// on the request's path, checks no key, and builds every answer from traces.json beside it.
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace TraceApi;

public static class Program
{
    public static void Main(string[] args) => Create(args).Run();

    public static WebApplication Create(string[] args)
    {
        JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "traces.json")))!;
        IEnumerable<JsonObject> imported = data["imported"]!.AsArray().Select(record => record!.AsObject());
        WebApplication app = WebApplication.CreateBuilder(args).Build();

        app.MapGet("/openapi-data/service/user/animalTrace/traceNoSearch", (string traceNo) =>
        {
            IEnumerable<JsonNode?> items = data["domestic"]![traceNo]?.AsArray() ?? new JsonArray();
            XElement response = new XElement("response",
                new XElement("header",
                    new XElement("resultCode", "00"),
                    new XElement("resultMsg", "NORMAL SERVICE.")),
                new XElement("body", new XElement("items", items.Select(item =>
                    new XElement("item", item!.AsObject().Select(field => new XElement(field.Key, (string?)field.Value)))))));
            return Results.Text(response.ToString(), "application/xml", System.Text.Encoding.UTF8);
        });

        app.MapGet("/rest/selectDistbHistInfoWsrvDetail/{user}/{traceNo}/list.do", (string traceNo) =>
            Results.Text((imported.FirstOrDefault(record => (string?)record["traceNo"] == traceNo)?.DeepClone() ?? new JsonObject()).ToJsonString(),
                "application/json", System.Text.Encoding.UTF8));

        app.MapGet("/rest/selectDistbHistInfoWsrvList/{user}/{no}/list.do", (string no) =>
            Results.Text(new JsonArray(imported.Where(record => (string?)record["bundleNo"] == no).Select(record => record.DeepClone()).ToArray()).ToJsonString(),
                "application/json", System.Text.Encoding.UTF8));

        return app;
    }
}
