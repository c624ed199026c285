/*
 * End-to-end tests that start the stub server and the app as separate dotnet processes, drive the
 * app by writing console commands to its standard input, and read its standard output until the
 * expected lines appear. Each test gets fresh processes from the field initializers and Dispose
 * kills both; later tests call earlier ones first to reach a configured or signed-in state.
 */
using System;
using System.Diagnostics;
using Xunit;

public class JobTests : IDisposable
{
	readonly Process server = Start("Server.dll --urls http://127.0.0.1:5087"), app = Start("DrasaVan.dll");

	static Process Start(string arguments) => Process.Start(new ProcessStartInfo("dotnet", arguments) { RedirectStandardInput = true, RedirectStandardOutput = true });

	/// <summary>
	/// Reads lines in order until one contains each text in turn, skipping lines in between; any
	/// single line taking over 30 seconds fails the test with the awaited text as the message.
	/// </summary>
	static void Expect(Process process, params string[] texts)
	{
		foreach (var text in texts)
			for (var line = ""; !line.Contains(text);)
			{
				var read = process.StandardOutput.ReadLineAsync();
				Assert.True(read.Wait(30000), text);
				line = read.Result;
			}
	}

	void Type(params string[] commands) => Array.ForEach(commands, app.StandardInput.WriteLine);

	[Fact]
	public void SettingsAddressListsTheWaiters()
	{
		Expect(app, "dialog: Could not connect");
		Expect(server, "Now listening");
		Type("click Settings", "type serverUriTxt http://127.0.0.1:5087/", "click saveBtn");
		Expect(app, "waitersSpinner: *Nino Beridze | Giorgi Kapanadze | Ana Lomidze");
	}

	[Fact]
	public void RetryAsksAgainExitGoesHomeAndNoWaitersNoSignIn()
	{
		Expect(app, "dialog: Could not connect");
		Type("click authBtn", "click Retry");
		Expect(app, "dialog: Could not connect");
		Type("click Exit");
		Expect(app, "home");
	}

	[Fact]
	public void EmptyOrWrongPasswordIsDeniedRightOneOpensTables()
	{
		SettingsAddressListsTheWaiters();
		Type("click authBtn");
		Expect(app, "toast: Acces Denied");
		// Index 1 is selected while the password typed belongs to the waiter at index 0, so access
		// is still denied.
		Type("pick waitersSpinner 1", "type passTxt nino1", "click authBtn");
		Expect(app, "toast: Acces Denied");
		Type("type passTxt giorgi2", "click authBtn");
		Expect(app, "DashActivity");
	}

	[Fact]
	public void TablesListedFreeAndTakenAndTapped()
	{
		EmptyOrWrongPasswordIsDeniedRightOneOpensTables();
		Expect(app, "tableWaiterName: Nino Beridze", "tableIsTakenText: თავისუფალია");
		// Row 1 is a free table and row 0 a taken one, so the toasts are expected in that order,
		// the second with the waiter's name.
		Type("pick tablesView 1", "pick tablesView 0");
		Expect(app, "toast: მაგიდა - 2", "toast: მაგიდა - 1: Nino Beridze");
	}

	[Fact]
	public void SignInWithTheServerGoneSaysSoAndEndsLoading()
	{
		SettingsAddressListsTheWaiters();
		server.Kill();
		server.WaitForExit();
		Type("click authBtn");
		Expect(app, "toast: ", "authBtn: Login");
		// The line right after the Login button must be the blank line that ends a screen dump, so
		// no further visible named view was printed after it.
		Assert.Equal("", app.StandardOutput.ReadLine());
	}

	public void Dispose()
	{
		app.Kill();
		server.Kill();
		server.WaitForExit();
	}
}
