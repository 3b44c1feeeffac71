/*
 * Checks that the cloth picture is mailed from the Adinkra cloth game's save panel. SendTo opens
 * the game with Sankofa unlocked, places it, points the game's SMTP port at the given port and
 * sends to a typed address. One test runs a local mail server process and reads back the message
 * it writes to an outbox folder. The other sends to a port where nothing listens and expects the
 * failure in the engine log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class MailTests
{
    const string Panel = "Adinkra Cloth Game/Control Panel/Save Panel/";

    static int FreePort()
    {
        // Port 0 lets the system choose a free loopback port, which is read back before the
        // listener is closed.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    // The mail server stand-in, built beside the tests, on a loopback port.
    static Process StartMailServer(int port, string outbox)
    {
        // The configuration is the name of the output folder's parent: for an output of
        // tests/bin/Debug/net10.0 it is Debug. Four levels up from the output is the folder
        // holding tests and stubs.
        string output = AppContext.BaseDirectory.TrimEnd('/'), configuration = Path.GetFileName(Path.GetDirectoryName(output));
        string dll = Path.Combine(output, "..", "..", "..", "..", "stubs", "MailServer", "bin", configuration, "net10.0", "MailServer.dll");
        var server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port + " \"" + outbox + "\"")
        { RedirectStandardOutput = true, UseShellExecute = false });
        // Reading this first line waits for the server to be ready and checks that it took the
        // chosen port.
        Assert.StartsWith("Listening on 127.0.0.1:" + port, server.StandardOutput.ReadLine());
        return server;
    }

    static void SendTo(string address, int port)
    {
        MarketplaceTests.OpenClothGame("Sankofa");
        MarketplaceTests.Click("Adinkra Cloth Game/Adinkra Panel/Panel/Sankofa");
        MarketplaceTests.Click("Adinkra Cloth Game/Control Panel/Save Cloth");
        Host.Find("Adinkra Cloth Game").GetComponent<SaveAdinkraCloth>().smtpPort = port;
        Host.Command("type " + Panel + "Email " + address);
        MarketplaceTests.Click(Panel + "Send");
    }

    [Fact]
    public void TheClothPictureIsMailedToTheTypedAddress()
    {
        int port = FreePort();
        string outbox = Path.Combine(Path.GetTempPath(), "game-tests", "outbox-" + Guid.NewGuid().ToString("N"));
        using (Process server = StartMailServer(port, outbox))
        {
            try
            {
                SendTo("friend@example.com", port);
                // The server reports each received message on its next output line.
                string line = server.StandardOutput.ReadLine();
                Assert.Contains("to: friend@example.com; subject: Adinkra Cloth; attachments: AdinkraCloth.jpg", line);
            }
            finally { server.Kill(); }
        }
        // Single requires exactly one message in the outbox. Its attachment, decoded from its
        // transfer encoding, must start with the JPEG start-of-image bytes.
        string eml = File.ReadAllText(Directory.GetFiles(outbox, "*.eml").Single());
        var message = MimeKit.MimeMessage.Load(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(eml)));
        var picture = (MimeKit.MimePart)message.Attachments.Single();
        var bytes = new MemoryStream();
        picture.Content.DecodeTo(bytes);
        Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF }, bytes.ToArray().Take(3));
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error"));
    }

    [Fact]
    public void ASendWithNoMailServerIsLoggedAsAnError()
    {
        SendTo("friend@example.com", FreePort());
        // With nothing listening on the port, the send fails and the failure is logged as an
        // SmtpException error.
        Assert.Contains(Engine.Log, l => l.StartsWith("Error: SmtpException"));
    }
}
