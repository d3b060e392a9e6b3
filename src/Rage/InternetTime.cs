/*
 * Gets the time from a TCP time server and remembers it. GetCurrentDateTime reads a 4-byte seconds
 * count and converts it to local time. On any caught failure it falls back to the local clock.
 * Either way it records whether the server answered and restarts the stopwatch.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace Rage;

public static class InternetTime
{
    private static readonly Stopwatch SinceLastAccess = new Stopwatch();
    private static bool _CanAccess, _Asked;

    /// <summary>
    /// Gets or sets the time server, host:port, that speaks the time protocol (RFC 868): the launcher's setting InternetTimeServer.
    /// </summary>
    internal static string Server { get; set; } = ConfigurationManager.AppSettings["InternetTimeServer"] ?? "localhost:37";

    public static bool CanAccess
    {
        get
        {
            // Only the first read queries the server; later reads return the outcome of the last
            // call.
            if (!_Asked) GetCurrentDateTime();
            return _CanAccess;
        }
    }

    public static TimeSpan TimeSinceLastAccess => SinceLastAccess.Elapsed;

    public static DateTime LastTime { get; private set; }

    public static DateTime GetCurrentDateTime()
    {
        _Asked = true;

        try
        {
            string[] hostAndPort = Server.Split(':');
            using var client = new TcpClient();
            // A server text without a colon, or with a bad port, fails here and ends in the
            // fallback.
            if (!client.ConnectAsync(hostAndPort[0], int.Parse(hostAndPort[1])).Wait(1000)) throw new IOException($"{Server} did not answer.");

            client.ReceiveTimeout = 1000;
            var seconds = new byte[4];
            using NetworkStream stream = client.GetStream();
            // A read may return fewer bytes than asked, so reading continues until all four have
            // arrived.
            for (int read = 0, count; read < 4; read += count)
            {
                if ((count = stream.Read(seconds, read, 4 - read)) == 0) throw new IOException($"{Server} closed before sending the time.");
            }

            // Big-endian: bytes 0,0,1,0 give 256. A top byte of 128 or more makes the int
            // negative, and the uint cast keeps the full count.
            uint sinceNineteenHundred = (uint)(seconds[0] << 24 | seconds[1] << 16 | seconds[2] << 8 | seconds[3]);
            LastTime = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(sinceNineteenHundred).ToLocalTime();
            _CanAccess = true;
        }
        catch (Exception exception) when (exception is SocketException || exception is IOException || exception is AggregateException || exception is FormatException || exception is IndexOutOfRangeException)
        {
            LastTime = DateTime.Now;
            _CanAccess = false;
        }

        SinceLastAccess.Restart();
        return LastTime;
    }
}
