// Stand-in for the update portal (www.update-portal.example, www.dev.update-portal.example) and the
// connectivity check (clients3.google.com/generate_204), which cannot be had here. GarlaTra and the
// Updater reach it as their web proxy (http_proxy=http://127.0.0.1:PORT): plain http requests arrive
// with the whole URL, https ones as CONNECT, after which this server speaks TLS itself with a
// certificate for the portal hosts, signed by a CA that it makes (trusted with cert-sync --user).
//
// Usage: UpdatePortal [--port 8080] [--data DIR] [--release VERSION ZIP]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UpdatePortal
{
    public static class Program
    {
        private static int port = 8080;
        private static string dataDir = "portal";
        private static string releaseVersion;
        private static string releaseZip;
        private static X509Certificate2 serverCertificate;
        private static readonly object recordLock = new object();

        public static void Main(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--data": dataDir = args[++i]; break;
                    case "--release": releaseVersion = args[++i]; releaseZip = Path.GetFullPath(args[++i]); break;
                    default:
                        Console.Error.WriteLine("Usage: UpdatePortal [--port 8080] [--data DIR] [--release VERSION ZIP]");
                        Environment.Exit(2);
                        break;
                }
            }
            Directory.CreateDirectory(dataDir);
            serverCertificate = MakeServerCertificate(LoadOrMakeCa());
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Update portal stand-in listening on 127.0.0.1:" + port + ", data in " + Path.GetFullPath(dataDir));
            Console.WriteLine("Trust its CA once with: cert-sync --user " + Path.GetFullPath(Path.Combine(dataDir, "ca.crt")));
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Task.Run(() => Serve(client));
            }
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    Request request = ReadRequest(stream);
                    // A real HTTP proxy would open a connection to the named host and relay bytes
                    // both ways; here the tunnel ends in this process, and only the one request
                    // read inside it is answered.
                    if (request != null && request.Method == "CONNECT")
                    {
                        // https: the tunnel ends here, so the request inside is decrypted and answered here.
                        Write(stream, "HTTP/1.1 200 Connection established\r\n\r\n", null);
                        SslStream tls = new SslStream(stream);
                        tls.AuthenticateAsServer(serverCertificate);
                        stream = tls;
                        request = ReadRequest(stream);
                    }
                    if (request != null)
                    {
                        Answer(stream, request);
                    }
                }
                catch (Exception e) when (e is IOException || e is AuthenticationException)
                {
                    Console.Error.WriteLine(e.Message);
                }
            }
        }

        private static void Answer(Stream stream, Request request)
        {
            Console.WriteLine(request.Method + " " + request.Path + (request.Query == "" ? "" : "?" + request.Query));
            switch (request.Path)
            {
                case "/generate_204":
                    Respond(stream, "204 No Content", null, null);
                    break;
                case "/api/software/latest.json":
                    // The "version" token is JSON text itself, or "[]" when there is no release.
                    string version = "[]";
                    if (releaseVersion != null)
                    {
                        version = JsonSerializer.Serialize(new Dictionary<string, string> {
                            { "download_url", "https://www.update-portal.example/download/" + Path.GetFileName(releaseZip) },
                            { "version_number", releaseVersion } });
                    }
                    RespondJson(stream, JsonSerializer.Serialize(new Dictionary<string, string> { { "version", version } }));
                    break;
                case "/api/resizer/install.json":
                    Dictionary<string, string> checkIn = ParseQuery(request.Query);
                    Record("checkins.log", "os=" + checkIn.GetValueOrDefault("os") + " assembly=" + checkIn.GetValueOrDefault("assembly") + "\n");
                    RespondJson(stream, "{\"status\":\"success\"}");
                    break;
                case "/api/error/log.json":
                    Record("errorlogs.log", ParseQuery(request.Query).GetValueOrDefault("data") + "\n");
                    RespondJson(stream, "{\"status\":\"success\"}");
                    break;
                case "/resizer-footer-image":
                case "/garlatra-banner-staff":
                    Respond(stream, "200 OK", "image/png", File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "banner.png")));
                    break;
                default:
                    if (releaseZip != null && request.Path == "/download/" + Path.GetFileName(releaseZip))
                    {
                        Respond(stream, "200 OK", "application/zip", File.ReadAllBytes(releaseZip));
                    }
                    else
                    {
                        Respond(stream, "404 Not Found", "text/plain", Encoding.ASCII.GetBytes("Not found"));
                    }
                    break;
            }
        }

        private class Request
        {
            public string Method;
            public string Path;
            public string Query;
        }

        /// <summary>Reads the request line and headers, and skips the body; null when the client left.</summary>
        private static Request ReadRequest(Stream stream)
        {
            StringBuilder head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0)
                {
                    return null;
                }
                head.Append((char)b);
            }
            string[] lines = head.ToString().Split("\r\n");
            string[] requestLine = lines[0].Split(' ');
            foreach (string line in lines)
            {
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                {
                    // Only a body announced by Content-Length is skipped; a chunked body is not
                    // read here, unlike a full HTTP/1.1 server.
                    stream.ReadExactly(new byte[int.Parse(line.Substring("Content-Length:".Length).Trim())]);
                }
            }
            // A proxied http request names the whole URL; one inside a tunnel only the path.
            string target = requestLine[1];
            if (target.StartsWith("http://") || target.StartsWith("https://"))
            {
                target = new Uri(target).PathAndQuery;
            }
            int queryStart = target.IndexOf('?');
            return new Request {
                Method = requestLine[0],
                Path = queryStart < 0 ? target : target.Substring(0, queryStart),
                Query = queryStart < 0 ? "" : target.Substring(queryStart + 1)
            };
        }

        private static Dictionary<string, string> ParseQuery(string query)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split('=', 2);
                values[parts[0]] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : "";
            }
            return values;
        }

        private static void Record(string file, string text)
        {
            lock (recordLock)
            {
                File.AppendAllText(Path.Combine(dataDir, file), text);
            }
        }

        private static void RespondJson(Stream stream, string json)
        {
            Respond(stream, "200 OK", "application/json", Encoding.UTF8.GetBytes(json));
        }

        private static void Respond(Stream stream, string status, string contentType, byte[] body)
        {
            string head = "HTTP/1.1 " + status + "\r\nContent-Length: " + (body == null ? 0 : body.Length)
                + (contentType == null ? "" : "\r\nContent-Type: " + contentType) + "\r\nConnection: close\r\n\r\n";
            Write(stream, head, body);
        }

        private static void Write(Stream stream, string head, byte[] body)
        {
            stream.Write(Encoding.ASCII.GetBytes(head));
            if (body != null)
            {
                stream.Write(body);
            }
            stream.Flush();
        }

        private static X509Certificate2 LoadOrMakeCa()
        {
            string pfx = Path.Combine(dataDir, "ca.pfx");
            if (File.Exists(pfx))
            {
                return X509CertificateLoader.LoadPkcs12FromFile(pfx, null, X509KeyStorageFlags.Exportable);
            }
            using RSA key = RSA.Create(2048);
            // A name of its own, so that Mono's trust store does not take an older CA of this stand-in for it.
            CertificateRequest request = new CertificateRequest("CN=Update portal stand-in CA " + Guid.NewGuid().ToString("N").Substring(0, 8), key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, true));
            request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));
            X509Certificate2 ca = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(10));
            File.WriteAllBytes(pfx, ca.Export(X509ContentType.Pfx));
            File.WriteAllText(Path.Combine(dataDir, "ca.crt"), ca.ExportCertificatePem());
            return ca;
        }

        private static X509Certificate2 MakeServerCertificate(X509Certificate2 ca)
        {
            using RSA key = RSA.Create(2048);
            CertificateRequest request = new CertificateRequest("CN=www.update-portal.example", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
            names.AddDnsName("www.update-portal.example");
            names.AddDnsName("www.dev.update-portal.example");
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            request.CertificateExtensions.Add(X509AuthorityKeyIdentifierExtension.CreateFromCertificate(ca, true, false));
            using X509Certificate2 signed = request.Create(ca, DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1), RandomNumberGenerator.GetBytes(16));
            // Reloaded from PKCS#12 so that SslStream can use the private key on Linux.
            return X509CertificateLoader.LoadPkcs12(signed.CopyWithPrivateKey(key).Export(X509ContentType.Pfx), null);
        }
    }
}
