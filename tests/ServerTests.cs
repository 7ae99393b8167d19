/*
 * Tests a game server client by starting a GameServer on a free loopback port and pointing
 * SHURL.URL_ROOT at it. The tests then log in through SHDataShare, SHInterfaceLogin or GameScene
 * commands and check what the server answered and what SHUserGame saved on the device. Each test
 * builds a new instance, whose constructor clears the saved and in-memory game, and Dispose stops
 * the server. Logins fail when URL_ROOT points at a port that was just released. Replies arrive
 * only while Setup.RunUntil advances frames.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class ServerTests : IDisposable
{
    private readonly GameServer server;
    private readonly string serverURL;
    private int logins;
    private SHRcvLogin lastLogin;

    public ServerTests()
    {
        // Kept in a field so that tests which point URL_ROOT elsewhere can restore it.
        this.serverURL = "http://127.0.0.1:" + FreePort();
        this.server = new GameServer(new Uri(this.serverURL).Port);
        SHURL.URL_ROOT = this.serverURL;
        // No account yet, on the device or in memory.
        SHUserGame.serialize(new SHUserGame());
        SHDataShare.Instance.rcvLogin.game = new SHUserGame();
    }

    public void Dispose()
    {
        this.server.Stop();
    }

    private static int FreePort()
    {
        // Port 0 makes the system choose an unused port, and the listener stops at once so that
        // GameServer can bind it.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private void LoginDidFinish(SHInterface net, SHRcvLogin result)
    {
        this.logins++;
        this.lastLogin = result;
    }

    private SHRcvLogin Login()
    {
        // Waiting for the count to pass this snapshot makes an earlier callback count for nothing,
        // so the method returns the newest result.
        int before = this.logins;
        SHDataShare.Instance.Login(this.LoginDidFinish);
        Setup.RunUntil(() => this.logins > before);
        return this.lastLogin;
    }

    private static SHUserGame Saved()
    {
        SHUserGame game;
        SHUserGame.deserialize(out game);
        return game;
    }

    [Fact]
    public void LoginSavesTheServersUidAndNickAndSendsOneRequestAtATime()
    {
        int otherListener = 0;
        SHDataShare.Instance.Login((SHInterface net, SHRcvLogin result) => otherListener++);
        SHDataShare.Instance.Login(this.LoginDidFinish);
        // Three overlapping calls are expected to send one request and call each listener once,
        // even though LoginDidFinish is passed twice.
        this.Login();

        Assert.Equal(1, this.server.answered.Count(path => path == SHURL.URL_LOGIN));
        Assert.Equal(1, otherListener);
        Assert.Equal(1, this.logins);
        Assert.Equal(1UL, Saved().UID);
        Assert.Equal(DDAplication.getDeviceName(), Saved().Nick);
        Assert.Equal(1UL, SHDataShare.Instance.rcvLogin.game.UID);
    }

    [Fact]
    public void ALocallySavedUidWinsOverTheServers()
    {
        SHUserGame local = new SHUserGame();
        local.UID = 99;
        local.Nick = "Local";
        SHUserGame.serialize(local);

        Assert.Equal(SHStatus.statusSuccess, this.Login().status);
        Assert.Equal(99UL, SHDataShare.Instance.rcvLogin.game.UID);
        Assert.Equal("Local", Saved().Nick);
    }

    [Fact]
    public void AFailedLoginSavesNothingAndAllowsTheNextLogin()
    {
        // No server listens on the freshly released port, so the login fails and the saved UID
        // stays 0.
        SHURL.URL_ROOT = "http://127.0.0.1:" + FreePort();
        Assert.Equal(SHStatus.statusFailed, this.Login().status);
        Assert.Equal(0UL, Saved().UID);

        SHURL.URL_ROOT = this.serverURL;
        Assert.Equal(SHStatus.statusSuccess, this.Login().status);
        Assert.Equal(1UL, Saved().UID);

        // An empty SHSendLogin carries no device ID, so this third login fails before any request
        // and takes logins to 3.
        SHInterfaceLogin noDevice = new SHInterfaceLogin();
        noDevice.loginDelegate = this.LoginDidFinish;
        noDevice.login(new SHSendLogin());
        Setup.RunUntil(() => this.logins == 3);
        Assert.Equal(SHStatus.statusFailed, this.lastLogin.status);
        Assert.Equal("no device ID", this.lastLogin.message);
    }

    [Fact]
    public void AListenerThatLogsInAgainAfterAFailureHearsTheSecondResult()
    {
        SHURL.URL_ROOT = "http://127.0.0.1:" + FreePort();
        // The listener starts a second login from inside the failure callback, and that login's
        // success must still reach LoginDidFinish.
        SHDataShare.Instance.Login((SHInterface net, SHRcvLogin result) =>
        {
            SHURL.URL_ROOT = this.serverURL;
            SHDataShare.Instance.Login(this.LoginDidFinish);
        });
        Setup.RunUntil(() => this.logins > 0);
        Assert.Equal(SHStatus.statusSuccess, this.lastLogin.status);
    }

    [Fact]
    public void ATokenGivenBeforeAnyUidIsSentAfterTheNextLogin()
    {
        GameScene scene = new GameScene();
        scene.Execute("token push-token-1");
        // No request goes out while no UID exists, and the token is sent only once the login has
        // supplied UID 1.
        Assert.Empty(this.server.answered);

        Setup.Printed(() => scene.Execute("login"), "Login: statusSuccess, UID 1");
        Setup.RunUntil(() => this.server.tokens.ContainsKey(1));
        scene.Unload();
        Assert.Equal("push-token-1", this.server.tokens[1]);
    }

    [Fact]
    public void APurchaseVerificationComesBackUnpaid()
    {
        GameScene scene = new GameScene();
        string printed = Setup.Printed(() => scene.Execute("verify receipt-1 order-1"), "Verify:");
        scene.Unload();
        // The server is expected to answer the request itself with success but to mark the
        // purchase iapInvalidate.
        Assert.Contains("Verify: statusSuccess, iapInvalidate", printed);
    }
}
