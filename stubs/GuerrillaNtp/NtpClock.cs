// Stand-in for GuerrillaNtp: only the members this program calls.
namespace GuerrillaNtp
{
    /// <summary>The local clock corrected by an NTP server's answer.</summary>
    public class NtpClock
    {
        public NtpClock(TimeSpan correctionOffset)
        {
            CorrectionOffset = correctionOffset;
        }

        /// <summary>How far the local clock is behind the server's (negative when ahead).</summary>
        public TimeSpan CorrectionOffset { get; }

        /// <summary>The current time by the server's clock.</summary>
        public DateTimeOffset UtcNow => DateTimeOffset.UtcNow + CorrectionOffset;

        /// <summary>The current time by the server's clock, in the local time zone.</summary>
        public DateTimeOffset Now => DateTimeOffset.Now + CorrectionOffset;
    }
}
