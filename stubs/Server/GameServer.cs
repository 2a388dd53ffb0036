// Stand-in for the game's server (the API under /api/v2/ that UNDGlobals.baseURL names): a small
// HTTP server on 127.0.0.1 that answers the game's calls from the request, with its state in memory,
// kept in server.json between runs when started as a program.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public static class GameServer
{
	class Order
	{
		public string client, drive, prize, trio;
		public bool received;
	}

	static readonly (int id, string name, double lat, double lng)[] drives =
	{
		(1, "Drive Nantes Centre", 47.2184, -1.5536),
		(2, "Drive Nantes Est", 47.2309, -1.5001),
		(3, "Drive Rezé", 47.1833, -1.5500),
		(4, "Drive Rennes Nord", 48.1315, -1.6762),
		(5, "Drive Angers Sud", 47.4456, -0.5512),
		(6, "Drive Paris Bercy", 48.8402, 2.3833),
	};
	static readonly string[] prizes = { "LOST", "CHECK75" };
	static readonly Dictionary<string, Order> orders = new Dictionary<string, Order>();
	static readonly Dictionary<string, HashSet<DateTime>> caught = new Dictionary<string, HashSet<DateTime>>();
	static readonly Random random = new Random();
	static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
	static string store;

	static void Main(string[] args)
	{
		store = "server.json";
		if (File.Exists(store))
		{
			var saved = JsonSerializer.Deserialize<(Dictionary<string, Order>, Dictionary<string, HashSet<DateTime>>)>(File.ReadAllText(store), json);
			foreach (var pair in saved.Item1) orders[pair.Key] = pair.Value;
			foreach (var pair in saved.Item2) caught[pair.Key] = pair.Value;
		}
		Start(args.Length > 0 ? int.Parse(args[0]) : 3021);
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(int port)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port + "/api/v2/");
		new Thread(() =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (HttpListenerException) { return; }
				Handle(context);
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	static void Handle(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string body = new StreamReader(request.InputStream).ReadToEnd();
		string path = request.Url.AbsolutePath.Replace("/api/v2/", "");
		int status = 200;
		string answer;
		lock (orders)
		{
			answer = Answer(request.HttpMethod + " " + path, request.QueryString, HttpUtility.ParseQueryString(body), ref status);
			if (store != null)
				File.WriteAllText(store, JsonSerializer.Serialize((orders, caught), json));
		}
		Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + status + " " + answer);
		byte[] bytes = Encoding.UTF8.GetBytes(answer);
		context.Response.StatusCode = status;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	/// <summary>Always with a decimal point: the game casts these to double, which fails on a JSON integer.</summary>
	static string Number(double value) { return value.ToString("0.0#########", CultureInfo.InvariantCulture); }

	static string Answer(string call, NameValueCollection query, NameValueCollection form, ref int status)
	{
		double lat, lng;
		bool position = double.TryParse(query["lat"], NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
			& double.TryParse(query["lng"], NumberStyles.Float, CultureInfo.InvariantCulture, out lng);
		Order order;
		orders.TryGetValue(form["order_number"] ?? "", out order);
		switch (call)
		{
			case "GET drives/nearest":
			case "GET geo/random-coords":
				if (!position)
				{
					status = 400;
					return "lat et lng requis";
				}
				return call == "GET drives/nearest" ? Nearest(lat, lng) : RandomCoordinates(lat, lng);
			case "POST orders/penguin-available":
				return CaughtToday(form["order_number"]) ? "false" : "true";
			case "POST orders":
				foreach (string field in new[] { "client_number", "order_number", "drive_id" })
					if (string.IsNullOrEmpty(form[field]))
						return "Champ manquant : " + field;
				orders[form["order_number"]] = new Order { client = form["client_number"], drive = form["drive_id"] };
				return "ok";
			case "POST orders/select-prize":
				if (order == null)
					return "Commande inconnue.";
				order.prize = prizes[random.Next(prizes.Length)];
				if (!caught.ContainsKey(order.client))
					caught[order.client] = new HashSet<DateTime>();
				caught[order.client].Add(DateTime.Today);
				return order.prize;
			case "POST orders/penguins-found":
				IEnumerable<DateTime> days = order != null && caught.ContainsKey(order.client) ? caught[order.client] : new HashSet<DateTime>();
				return "[" + string.Join(",", days.Where(d => d.Year == DateTime.Today.Year && d.Month == DateTime.Today.Month).Select(d => d.Day).OrderBy(d => d)) + "]";
			case "POST orders/save-trio":
				if (order == null)
					return "Commande inconnue.";
				order.trio = form["trio"];
				return "OK";
			case "POST orders/confirm-reception":
				if (order == null)
					return "Commande inconnue.";
				order.received = true;
				return "ok";
		}
		status = 404;
		return "Not found";
	}

	static bool CaughtToday(string client)
	{
		return client != null && caught.ContainsKey(client) && caught[client].Contains(DateTime.Today);
	}

	static double Metres(double lat1, double lng1, double lat2, double lng2)
	{
		double x = (lng2 - lng1) * Math.Cos((lat1 + lat2) / 2 * Math.PI / 180), y = lat2 - lat1;
		return Math.Sqrt(x * x + y * y) * 111195;
	}

	static string Nearest(double lat, double lng)
	{
		IEnumerable<string> items = drives.OrderBy(d => Metres(lat, lng, d.lat, d.lng)).Take(5).Select(d =>
			"{\"id\":" + d.id + ",\"name\":\"" + d.name + "\",\"lat\":" + Number(d.lat) + ",\"lng\":" + Number(d.lng) + "}");
		return "{\"Drives\":[" + string.Join(",", items) + "]}";
	}

	/// <summary>Six points, each 60 to 300 m away from the given position in a random direction.</summary>
	static string RandomCoordinates(double lat, double lng)
	{
		List<string> items = new List<string>();
		for (int i = 0; i < 6; i++)
		{
			double metres = 60 + random.NextDouble() * 240, bearing = random.NextDouble() * 2 * Math.PI;
			double pointLat = lat + metres * Math.Cos(bearing) / 111195;
			double pointLng = lng + metres * Math.Sin(bearing) / (111195 * Math.Cos(lat * Math.PI / 180));
			items.Add("{\"lat\":" + Number(pointLat) + ",\"lng\":" + Number(pointLng) + "}");
		}
		return "{\"Coordinates\":[" + string.Join(",", items) + "]}";
	}
}
