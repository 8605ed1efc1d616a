/*
 * Serves the More Games list from a local AdServer reached through HttpClient's default proxy.
 * Checks the listed apps, an icon, opening an app, closing the screen, the Spanish list and both
 * ways of failing to connect.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

/// <summary>The More Games screen against the publisher's web server stand-in.</summary>
public class MoreGamesTests : GameTest
{
	private const string Ads = "/UI Root/Camera/InAppAdScreen/";

	[Fact]
	public void MoreGamesListsTheServersAppsForTheLanguageAndSaysWhenItCannotReachIt()
	{
		AdServer server = AdServer.Start(0, Path.Combine(AppContext.BaseDirectory, "apps.txt"));
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.Port);
		try
		{
			StartAndCloseDailyCoin();
			GameObject moreGames = GameObject.Find("MoreGamesButton");
			// Calling the listener directly runs no frame, so the loading label is still there to
			// check before RunUntilIdle lets the request finish.
			moreGames.GetComponent<UIEventListener>().onClick(moreGames);
			Assert.True(IsOpen("InAppAdScreen/lbl_loading"));
			Player.RunUntilIdle();
			Assert.False(IsOpen("InAppAdScreen/lbl_loading"));
			Assert.False(IsOpen("InAppAdScreen/lbl_verifyInternet"));
			Assert.Equal("1", Label(Ads + "Scrollview/Grid/7000/Order"));
			Assert.Equal("Color Match", Label(Ads + "Scrollview/Grid/7000/Name"));
			Assert.Equal("Match tiles of the same color.\nRelaxing and fun!", Label(Ads + "Scrollview/Grid/7000/Description"));
			Assert.Equal("3", Label(Ads + "Scrollview/Grid/7002/Order"));
			Assert.Null(GameObject.Find(Ads + "Scrollview/Grid/7003"));
			Texture2D icon = GameObject.Find(Ads + "Scrollview/Grid/7001/Icon").GetComponent<UITexture>().mainTexture;
			// These bytes begin the PNG signature, so the icon holds the image file the server
			// sent.
			Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, icon.data[0..4]);
			Printed();
			Do("tap 7001");
			Assert.Contains("open url: http://apps.torlevel.example/app/word-tower", Printed());
			Input.Press(KeyCode.Escape);
			// One frame after Escape, the screen and its icon texture are still there. Only after
			// the remaining frames does the start screen show alone.
			Player.Frame();
			Assert.True(IsOpen("InAppAdScreen/Scrollview/Grid/7001/Icon"));
			Assert.Contains(icon, UnityEngine.Object.FindObjectsOfType<Texture2D>());
			Player.RunUntilIdle();
			Assert.Equal("screens: StartScreen\n", Show());

			Do("tap SelectLanguageButton", "tap SpanishButton", "tap MoreGamesButton");
			Assert.Equal("Combina Colores", Label(Ads + "Scrollview/Grid/7000/Name"));

			server.Stop();
			Do("back", "tap MoreGamesButton");
			Assert.True(IsOpen("InAppAdScreen/lbl_verifyInternet"));
			Assert.Null(GameObject.Find(Ads + "Scrollview/Grid/7000"));

			// With the connection reported as not reachable, the loading label never appears and
			// the message shows at once.
			Environment.SetEnvironmentVariable("GAME_INTERNET", "NotReachable");
			Do("back");
			moreGames.GetComponent<UIEventListener>().onClick(moreGames);
			Assert.True(IsOpen("InAppAdScreen/lbl_verifyInternet"));
			Assert.False(IsOpen("InAppAdScreen/lbl_loading"));
		}
		finally
		{
			server.Stop();
		}
	}
}
