// Stand-in for GuerrillaNtp: only the members this program calls; a small SNTP (RFC 4330) client over UdpClient.
using System.Buffers.Binary;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace GuerrillaNtp
{
    /// <summary>Asks one NTP server for the time.</summary>
    public class NtpClient
    {
        private static readonly DateTime Era0 = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private static readonly DateTime Era1 = Era0.AddSeconds(4294967296d); // 2036-02-07, where the 32-bit seconds wrap

        private readonly string _host;
        private readonly int _port;

        public NtpClient(string host, int port = 123)
        {
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _port = port;
        }

        /// <summary>
        /// Sends one SNTP request and returns the clock corrected by the server's answer. The
        /// token bounds the whole exchange (name lookup, send and receive).
        /// </summary>
        public async Task<NtpClock> QueryAsync(CancellationToken token = default)
        {
            var addresses = await Dns.GetHostAddressesAsync(_host, token).ConfigureAwait(false);
            var address = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses.First();

            using var udp = new UdpClient(address.AddressFamily);
            udp.Connect(new IPEndPoint(address, _port));

            var request = new byte[48];
            request[0] = 0x23; // LI 0, version 4, mode 3 (client)
            var t1 = DateTime.UtcNow;
            var watch = Stopwatch.StartNew();
            WriteTimestamp(request, 40, t1); // transmit timestamp, echoed back as the originate timestamp
            await udp.SendAsync(request, token).ConfigureAwait(false);

            while (true)
            {
                var result = await udp.ReceiveAsync(token).ConfigureAwait(false);
                var t4 = t1 + watch.Elapsed;
                var reply = result.Buffer;
                // Skip datagrams that are not the answer to this request.
                if (reply.Length < 48 || (reply[0] & 0x07) != 4 || !reply.AsSpan(24, 8).SequenceEqual(request.AsSpan(40, 8)))
                    continue;
                if ((reply[0] >> 6) == 3)
                    throw new InvalidDataException($"NTP server {_host} is not synchronized");
                if (reply[1] == 0)
                    throw new InvalidDataException($"NTP server {_host} refused the request (kiss-o'-death)");

                var t2 = ReadTimestamp(reply, 32); // server receive time
                var t3 = ReadTimestamp(reply, 40); // server transmit time
                var offset = TimeSpan.FromTicks(((t2 - t1).Ticks + (t3 - t4).Ticks) / 2);
                return new NtpClock(offset);
            }
        }

        private static void WriteTimestamp(byte[] buffer, int offset, DateTime utc)
        {
            var era = utc >= Era1 ? Era1 : Era0;
            var ticks = (utc - era).Ticks;
            var seconds = (ulong)(ticks / TimeSpan.TicksPerSecond);
            var fraction = (ulong)(ticks % TimeSpan.TicksPerSecond) * 0x100000000UL / TimeSpan.TicksPerSecond;
            BinaryPrimitives.WriteUInt32BigEndian(buffer.AsSpan(offset), (uint)seconds);
            BinaryPrimitives.WriteUInt32BigEndian(buffer.AsSpan(offset + 4), (uint)fraction);
        }

        private static DateTime ReadTimestamp(byte[] buffer, int offset)
        {
            var seconds = BinaryPrimitives.ReadUInt32BigEndian(buffer.AsSpan(offset));
            var fraction = BinaryPrimitives.ReadUInt32BigEndian(buffer.AsSpan(offset + 4));
            // Seconds with the top bit clear belong to era 1 (from 2036), as RFC 4330 advises.
            var era = (seconds & 0x80000000) == 0 ? Era1 : Era0;
            return era.AddTicks(seconds * TimeSpan.TicksPerSecond + (long)((ulong)fraction * TimeSpan.TicksPerSecond >> 32));
        }
    }
}
