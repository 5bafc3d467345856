// Stand-in for the game's score server, written for this project: a form post to a path ending in
// db_insert_score.php stores the uid's score; a get of a path ending in db_get_users.php answers
// "uid|score;" for each stored uid named in collectedUids, highest score first.
// Start: dotnet run --project stubs/ScoreServer -- <port>   (bound to 127.0.0.1)
using System.Collections.Concurrent;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static class ScoreServer {
	public static WebApplication Start(string url) {
		var scores = new ConcurrentDictionary<string, int>();
		WebApplicationBuilder builder = WebApplication.CreateBuilder();
		builder.Logging.ClearProviders();
		WebApplication app = builder.Build();
		app.Urls.Add(url);
		app.Run(async context => {
			HttpRequest request = context.Request;
			if (request.Method == "POST" && request.Path.Value.EndsWith("db_insert_score.php")) {
				IFormCollection form = await request.ReadFormAsync();
				scores[form["uid"]] = int.Parse(form["score"]);
			} else if (request.Path.Value.EndsWith("db_get_users.php")) {
				string[] uids = request.Query["collectedUids"].ToString().Split(',');
				await context.Response.WriteAsync(string.Concat(scores.Where(s => uids.Contains(s.Key))
					.OrderByDescending(s => s.Value).Select(s => s.Key + "|" + s.Value + ";")));
			} else {
				context.Response.StatusCode = 404;
			}
		});
		app.Start();
		return app;
	}

	public static void Main(string[] args) {
		WebApplication app = Start("http://127.0.0.1:" + args[0]);
		System.Console.WriteLine("score server on " + app.Urls.First());
		app.WaitForShutdown();
	}
}
