// Stand-in for the restaurant server: a small working replacement of its HTTP API on 127.0.0.1. It serves
// http://127.0.0.1:PORT/digitalmarketing/ from data/data.json and the files in data/files (named by uuid),
// computes every answer from them, and keeps the tables' orders in memory while it runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;

public static class RestaurantServer
{
    static readonly string dataDir = Path.Combine(AppContext.BaseDirectory, "data");
    static readonly string[] summaryFields = { "name", "about", "address", "contact_no", "lat", "lng", "radius_in_feet",
        "radius_in_mile", "is_active", "is_cube_box", "is_order", "hid", "h_location_id" };
    static JsonObject data;
    static List<JsonObject> restaurants;
    static readonly Dictionary<string, string> files = new Dictionary<string, string>();
    static readonly Dictionary<string, JsonObject> orders = new Dictionary<string, JsonObject>();
    static readonly Dictionary<string, JsonObject> lastTable = new Dictionary<string, JsonObject>();
    static int nextId;
    static string baseUrl;

    public static void Main(string[] args)
    {
        int i = Array.IndexOf(args, "--urls");
        Console.WriteLine("Serving " + Start(i >= 0 ? args[i + 1] : "http://127.0.0.1:5080"));
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Starts serving on url (http://127.0.0.1:PORT) and gives the base address.</summary>
    public static string Start(string url)
    {
        data = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "data.json"))).AsObject();
        restaurants = data["restaurants"].AsArray().Select(r => r.AsObject()).ToList();
        foreach (var r in restaurants)
        {
            files["restaurant_logo/" + r["hid"]] = (string)r["logo"];
            files["restaurant_info/" + r["hid"]] = (string)r["info"];
            foreach (var image in r["images"].AsArray()) files["restaurant_image/" + image["uuid"]] = (string)image["uuid"];
            foreach (var message in r["messages"].AsArray()) files["message/" + message["uuid"]] = (string)message["uuid"];
            foreach (var product in Products(r))
            {
                foreach (var image in product["images"].AsArray()) files["product/" + image["uuid"]] = (string)image["uuid"];
                foreach (var modal in product["modals"].AsArray()) files["modal/" + modal["uuid"]] = (string)modal["uuid"];
            }
        }
        baseUrl = url.TrimEnd('/') + "/digitalmarketing/";
        var listener = new HttpListener();
        listener.Prefixes.Add(url.TrimEnd('/') + "/");
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                var context = listener.GetContext();
                try { Handle(context); }
                catch (Exception e) { Reply(context, 500, Encoding.UTF8.GetBytes(e.Message), "text/plain"); }
            }
        }) { IsBackground = true }.Start();
        return baseUrl;
    }

    static IEnumerable<JsonNode> Products(JsonNode restaurant) =>
        restaurant["categories"].AsArray().SelectMany(c => c["products"].AsArray());

    static IEnumerable<JsonObject> Tables() =>
        restaurants.SelectMany(r => r["tables"].AsArray().Select(t => t.AsObject()));

    static JsonObject Restaurant(string hid) => restaurants.FirstOrDefault(r => (string)r["hid"] == hid);

    static void Handle(HttpListenerContext context)
    {
        var request = context.Request;
        var path = Regex.Replace(request.Url.AbsolutePath, "/+", "/");
        const string api = "/digitalmarketing/api/v1/";
        var parts = path.StartsWith(api) ? path.Substring(api.Length).Split('/') : new[] { "" };
        string Part(int i) => i < parts.Length ? parts[i] : "";
        string body = new StreamReader(request.InputStream).ReadToEnd();
        JsonNode answer = null;
        switch (request.HttpMethod + " " + Part(0) + (Part(0) == "order" && Part(1) == "cancel" ? "/cancel" : ""))
        {
            case "GET locations":
                answer = Answer("messages", data["cities"].DeepClone());
                break;
            case "GET restuarantList":
                answer = Answer("message", Summaries(r => (string)r["h_location_id"] == request.QueryString["location_id"]));
                break;
            case "GET restuarantByAddress":
                double lat = Number(request.QueryString["lat"]), lng = Number(request.QueryString["lng"]);
                answer = Answer("messages", Summaries(r => Miles(lat, lng, Number((string)r["lat"]), Number((string)r["lng"])) <= Number((string)r["radius_in_mile"])));
                break;
            case "GET restuarantInfoByTable":
                var table = Tables().FirstOrDefault(t => (string)t["uuid"] == Part(1));
                if (table != null) lastTable[(string)table["h_restaurant_id"]] = table;
                answer = table == null ? Refusal("Invalid table") : Info(Restaurant((string)table["h_restaurant_id"]), table);
                break;
            case "GET restuarantInfo":
                var restaurant = Restaurant(Part(1));
                answer = restaurant == null ? Refusal("Invalid restaurant")
                    : Info(restaurant, lastTable.GetValueOrDefault(Part(1)) ?? restaurant["tables"][0].AsObject());
                break;
            case "GET download":
                var file = files.TryGetValue(Part(1) + "/" + Part(2), out var uuid) ? Path.Combine(dataDir, "files", uuid) : null;
                if (file == null || !File.Exists(file)) Reply(context, 404, Encoding.UTF8.GetBytes("Not found"), "text/plain");
                else Reply(context, 200, File.ReadAllBytes(file), Part(1) == "modal" ? "application/octet-stream" : "image/png");
                return;
            case "POST order":
                answer = PlaceOrder(JsonNode.Parse(body));
                break;
            case "GET order":
                var ordered = Tables().FirstOrDefault(t => (string)t["uuid"] == Part(1) || (string)t["hid"] == Part(1));
                answer = ordered != null && orders.TryGetValue((string)ordered["hid"], out var order)
                    ? Answer("message", order.DeepClone()) : Refusal("No order");
                break;
            case "POST order/cancel":
                answer = Cancel(JsonNode.Parse(body));
                break;
        }
        if (answer == null) Reply(context, 404, Encoding.UTF8.GetBytes("Not found"), "text/plain");
        else Reply(context, 200, Encoding.UTF8.GetBytes(answer.ToJsonString()), "application/json");
    }

    static JsonObject Answer(string messageField, JsonNode result) =>
        new JsonObject { ["status"] = "true", ["code"] = "200", [messageField] = "", ["result"] = result };

    static JsonObject Refusal(string message) =>
        new JsonObject { ["status"] = "false", ["code"] = "404", ["message"] = message };

    static double Number(string text) => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : double.NaN;

    static double Miles(double lat1, double lng1, double lat2, double lng2)
    {
        double rad = Math.PI / 180, dLat = (lat2 - lat1) * rad, dLng = (lng2 - lng1) * rad;
        double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1 * rad) * Math.Cos(lat2 * rad) * Math.Pow(Math.Sin(dLng / 2), 2);
        return 3958.8 * 2 * Math.Asin(Math.Sqrt(a));
    }

    static JsonArray Summaries(Func<JsonObject, bool> match) => new JsonArray(restaurants.Where(match).Select(r =>
    {
        var summary = new JsonObject { ["host_url"] = baseUrl };
        foreach (var field in summaryFields) summary[field] = r[field]?.DeepClone();
        return (JsonNode)summary;
    }).ToArray());

    static JsonObject Info(JsonObject r, JsonObject table)
    {
        var messages = r["messages"].DeepClone().AsArray();
        foreach (var m in messages) m["img_path"] = baseUrl + "api/v1/download/message/" + m["uuid"];
        return Answer("message", new JsonObject
        {
            ["name"] = (string)r["name"], ["hid"] = (string)r["hid"], ["h_location_id"] = (string)r["h_location_id"],
            ["host_url"] = baseUrl, ["color_code"] = (string)r["color_code"], ["table"] = table.DeepClone(),
            ["categories"] = r["categories"].DeepClone(), ["images"] = r["images"].DeepClone(), ["messages"] = messages,
        });
    }

    static JsonObject PlaceOrder(JsonNode post)
    {
        var table = Tables().FirstOrDefault(t => (string)t["hid"] == (string)post["h_restaurant_table_id"]
            && (string)t["h_restaurant_id"] == (string)post["h_restaurant_id"]);
        if (table == null) return Refusal("Invalid table");
        var lines = new List<JsonObject>();
        foreach (var item in post["products"].AsArray())
        {
            var product = Products(Restaurant((string)table["h_restaurant_id"])).FirstOrDefault(p => (string)p["hid"] == (string)item["h_restaurant_product_id"]);
            if (product == null || (int)item["quantity"] < 1) return Refusal("Invalid product");
            lines.Add(new JsonObject
            {
                ["hid"] = "op" + ++nextId, ["price"] = (string)product["price"], ["quantity"] = item["quantity"].ToString(),
                ["status"] = "1", ["detail"] = product.DeepClone(),
            });
        }
        if (!orders.TryGetValue((string)table["hid"], out var order))
        {
            orders[(string)table["hid"]] = order = new JsonObject
            {
                ["hid"] = "o" + ++nextId, ["status"] = "1", ["h_restaurant_id"] = (string)table["h_restaurant_id"],
                ["h_restaurant_table_id"] = (string)table["hid"], ["products"] = new JsonArray(),
            };
        }
        foreach (var line in lines)
        {
            line["h_restaurant_order_id"] = (string)order["hid"];
            order["products"].AsArray().Add(line);
        }
        return Answer("message", order.DeepClone());
    }

    static JsonObject Cancel(JsonNode post)
    {
        var line = orders.Values.Where(o => (string)o["hid"] == (string)post["h_restaurant_order_id"])
            .SelectMany(o => o["products"].AsArray()).FirstOrDefault(p => (string)p["hid"] == (string)post["h_restaurant_order_product_id"]);
        if (line == null) return Refusal("Invalid order");
        line["status"] = "0";
        return Answer("message", "cancelled");
    }

    static void Reply(HttpListenerContext context, int status, byte[] body, string type)
    {
        context.Response.StatusCode = status;
        context.Response.ContentType = type;
        context.Response.OutputStream.Write(body);
        context.Response.Close();
    }
}
