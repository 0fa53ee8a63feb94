/*
 * Runs the level config download against an HttpListener on a free loopback port. A test starts
 * the server, starts the game with the download asked for, answers the one request with a body of
 * its own, and runs frames until the menu shows. Request waits and the frame loop are each bounded
 * by ten seconds of real time, so a download that never ends fails the test instead of hanging it.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Net;
using Xunit;

/// <summary>
/// The level config download that the stage runs before the menu when GameData asks for one, from
/// a small HTTP server of the test's own on 127.0.0.1.
/// </summary>
public class DownloadTests : IDisposable
{
	private HttpListener server;

	internal static int FreePort()
	{
		// Binding port 0 lets the system pick a free port. The port is read and released for the
		// server, or, in the no-server test, for a request that nothing answers.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	/// <summary>Starts the game with the download on, from the given host, as Stage.Init would set it up.</summary>
	private static GameStage StartWithDownload(string host)
	{
		return TestGame.Start(false, () =>
		{
			// These are set in the start callback, before the stage reads them: the host in
			// PlayerPrefs and the GameData flags that call for the download.
			PlayerPrefs.SetString("TxtServiceHost", host);
			GameData data = GameData.getInstance();
			data.InitAry();
			data.GameInterface = new GameObject("GameInterface").AddComponent<AndroidInterface>();
			data.InitGameData();
			data.Init = true;
			data.needloadWeb_Config = true;
		});
	}

	/// <summary>A server that takes one request; the test answers it.</summary>
	private Task<HttpListenerContext> Serve(out string host)
	{
		host = "http://127.0.0.1:" + FreePort() + "/";
		server = new HttpListener();
		server.Prefixes.Add(host);
		server.Start();
		return server.GetContextAsync();
	}

	internal static HttpListenerContext Answer(Task<HttpListenerContext> request, string body)
	{
		// Waits for the game's request; writing the body and closing the response ends the
		// download.
		Assert.True(request.Wait(TimeSpan.FromSeconds(10)), "no request came");
		HttpListenerContext context = request.Result;
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
		return context;
	}

	/// <summary>Runs frames until the menu shows, for at most ten seconds of real time.</summary>
	private static void RunToMenu()
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (TestGame.Find("Menu_link") == null && clock.Elapsed.TotalSeconds < 10)
		{
			Engine.Frame();
		}
		Assert.NotNull(TestGame.Find("Menu_link"));
	}

	private static void AssertDone(GameStage stage)
	{
		Assert.Null(TestGame.Find("Update_link"));
		Assert.Null(TestGame.Find("Loading_Link"));
		// Once mouseChildren is back to true, the stage takes input again.
		Assert.True(stage.mouseChildren);
	}

	public void Dispose()
	{
		// xUnit makes a new instance per test and disposes it afterwards, so each test's server is
		// closed before the next test opens its own.
		if (server != null)
		{
			server.Close();
		}
	}

	[Fact]
	public void TheConfigDownloadsFromTheSavedHostThenTheMenuShows()
	{
		string host;
		Task<HttpListenerContext> request = Serve(out host);
		GameStage stage = StartWithDownload(host);

		HttpListenerContext context = Answer(request, "{\"levels\":[{\"fish\":3},{\"fish\":5}]}");
		RunToMenu();

		Assert.Equal("/GameConfig/BasketballToss/levels.txt", context.Request.Url.AbsolutePath);
		Assert.True(GameData.getInstance().updateData);
		Assert.DoesNotContain("Network Error", TestGame.Printed());
		AssertDone(stage);
	}

	[Fact]
	public void WithoutAServerTheNetworkErrorShowsThenTheMenu()
	{
		// Nothing listens on this port, so the download fails and the menu follows the error
		// window.
		GameStage stage = StartWithDownload("http://127.0.0.1:" + FreePort() + "/");

		RunToMenu();

		Assert.False(GameData.getInstance().updateData);
		Assert.Contains("android: ShowWindows(Network Error, ", TestGame.Printed());
		AssertDone(stage);
	}

	[Fact]
	public void TheSpinnerTurnsAndInputWaitsUntilTheAnswer()
	{
		string host;
		Task<HttpListenerContext> request = Serve(out host);
		GameStage stage = StartWithDownload(host);
		Assert.True(request.Wait(TimeSpan.FromSeconds(10)), "no request came");

		Transform spinner = TestGame.Get<LoadView>("Loading_Link").Load_mc.transform;
		float before = spinner.eulerAngles.z;
		// While the request waits unanswered, one frame turns the spinner; input stays off and the
		// update view stays up.
		Engine.Frame();
		Assert.NotEqual(before, spinner.eulerAngles.z);
		Assert.False(stage.mouseChildren);
		Assert.NotNull(TestGame.Find("Update_link"));
		Assert.Null(TestGame.Find("Menu_link"));

		Answer(request, "{}");
		RunToMenu();
		AssertDone(stage);
	}
}
