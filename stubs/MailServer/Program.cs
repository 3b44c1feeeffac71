// Stand-in for the mail provider's SMTP server: takes the game's cloth e-mails on this machine
// (STARTTLS with a self-signed certificate, any login) and keeps each one as an .eml file.
using System;
using System.Buffers;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using MimeKit;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.ComponentModel;
using SmtpServer.Protocol;
using SmtpServer.Storage;

public static class Program
{
    // Usage: MailServer <port> <folder>
    public static async Task<int> Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: MailServer <port> <folder>");
            return 2;
        }
        int port = int.Parse(args[0]);
        string folder = Path.GetFullPath(args[1]);
        Directory.CreateDirectory(folder);

        var options = new SmtpServerOptionsBuilder()
            .ServerName("localhost")
            .Endpoint(e => e
                .Endpoint(new IPEndPoint(IPAddress.Loopback, port))
                .Certificate(MakeCertificate())
                .AllowUnsecureAuthentication(false)
                .AuthenticationRequired(true))
            .Build();

        var services = new ServiceProvider();
        services.Add(new DelegatingUserAuthenticator((user, password) => true));
        services.Add(new FolderMessageStore(folder));

        var server = new SmtpServer.SmtpServer(options, services);
        server.SessionFaulted += (s, e) => Console.Error.WriteLine("session faulted: " + e.Exception.Message);

        // The listener is bound before StartAsync first waits for a client.
        Task running = server.StartAsync(CancellationToken.None);
        if (running.IsCompleted)
        {
            await running;
            return 1;
        }
        Console.WriteLine("Listening on 127.0.0.1:" + port);
        await running;
        return 0;
    }

    // A self-signed certificate for localhost; the PFX round trip gives SslStream a usable key on Linux.
    static X509Certificate2 MakeCertificate()
    {
        using (RSA rsa = RSA.Create(2048))
        {
            var request = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            using (X509Certificate2 cert = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1)))
            {
                return X509CertificateLoader.LoadPkcs12(cert.Export(X509ContentType.Pfx), null);
            }
        }
    }
}

// Writes each message into the folder and prints one line for it.
public class FolderMessageStore : MessageStore
{
    readonly string folder;
    int count;

    public FolderMessageStore(string folder)
    {
        this.folder = folder;
    }

    public override Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction, ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
    {
        byte[] bytes = buffer.ToArray();
        string file = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Interlocked.Increment(ref count) + ".eml");
        File.WriteAllBytes(file, bytes);

        MimeMessage message = MimeMessage.Load(new MemoryStream(bytes));
        string attachments = string.Join(", ", message.Attachments.Select(a => a.ContentDisposition?.FileName ?? a.ContentType.Name));
        Console.WriteLine("Mail from: " + message.From + "; to: " + message.To + "; subject: " + message.Subject
            + "; attachments: " + attachments + "; saved: " + file);
        return Task.FromResult(SmtpResponse.Ok);
    }
}
