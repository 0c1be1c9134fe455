using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Caravan;
using UnityEngine;
using Xunit;

public class TestMongooseTests : SceneTest
{
	[Fact]
	public async Task TestMongoose_serves_the_web_folder_until_disabled()
	{
		var web = Path.Combine(Application.dataPath, "Web");
		Directory.CreateDirectory(Path.Combine(web, "docs"));
		File.WriteAllText(Path.Combine(web, "index.html"), "<h1>Caravan</h1>");
		File.WriteAllText(Path.Combine(web, "docs", "map.txt"), "routes");

		try
		{
			var server = new GameObject("Web").AddComponent<TestMongoose>();
			Engine.Frame();
			var http = new HttpClient();
			Assert.Equal("<h1>Caravan</h1>", await http.GetStringAsync("http://127.0.0.1:8080/"));
			Assert.Equal("routes", await http.GetStringAsync("http://127.0.0.1:8080/docs/map.txt"));
			Assert.Equal(HttpStatusCode.NotFound, (await http.GetAsync("http://127.0.0.1:8080/docs/missing.txt")).StatusCode);

			server.enabled = false;
			// Waits 1.5 seconds after disabling before checking that a connection is refused.
			await Task.Delay(1500);
			Assert.Throws<SocketException>(() => new TcpClient().Connect(IPAddress.Loopback, 8080));
		}
		finally
		{
			Directory.Delete(web, true);
		}
	}
}
