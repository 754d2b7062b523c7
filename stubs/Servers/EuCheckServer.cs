// Replacement for the EU-check server (GdprServer/euip.aspx): answers "Y" when the requesting address lies in an EU country by its small address table, "N" otherwise.
using System;
using System.Collections.Generic;
using System.Net;

namespace Servers
{
    public class EuCheckServer : LocalServer
    {
        /// <summary>The countries whose players must give consent: the EU members with "gb", "is", "li" and "no".</summary>
        private static readonly HashSet<string> s_EuCountries = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "at", "be", "bg", "cy", "cz", "de", "dk", "ee", "es", "fi", "fr", "gb", "gr", "hr", "hu", "ie",
            "is", "it", "li", "lt", "lu", "lv", "mt", "nl", "no", "pl", "pt", "ro", "se", "si", "sk"
        };

        /// <summary>A small sample of address blocks and their countries.</summary>
        public static readonly Dictionary<string, string> DefaultTable = new Dictionary<string, string>
        {
            { "85.214.0.0/15", "de" }, { "62.210.0.0/16", "fr" }, { "81.2.69.0/24", "gb" },
            { "8.8.8.0/24", "us" }, { "1.0.16.0/20", "jp" }, { "203.0.113.0/24", "kr" }
        };

        private readonly Dictionary<string, string> m_Table;

        /// <summary>Listens with the given table of "address/prefix-length" blocks to country codes (DefaultTable when null).</summary>
        public EuCheckServer(Dictionary<string, string> table = null, int port = 0) : base(port)
        {
            m_Table = table ?? DefaultTable;
        }

        protected override string Answer(HttpListenerRequest request)
        {
            if (!request.Url.AbsolutePath.EndsWith("/euip.aspx", StringComparison.OrdinalIgnoreCase)) return null;
            return AnswerFor(request.RemoteEndPoint.Address);
        }

        /// <summary>"Y" when the address lies in a block of an EU country, "N" otherwise (unknown addresses too).</summary>
        public string AnswerFor(IPAddress address)
        {
            uint ip = ToUInt(address.MapToIPv4());
            foreach (KeyValuePair<string, string> block in m_Table)
            {
                string[] parts = block.Key.Split('/');
                int bits = int.Parse(parts[1]);
                uint mask = bits == 0 ? 0u : uint.MaxValue << (32 - bits);
                if ((ip & mask) == (ToUInt(IPAddress.Parse(parts[0])) & mask)) return s_EuCountries.Contains(block.Value) ? "Y" : "N";
            }
            return "N";
        }

        private static uint ToUInt(IPAddress address)
        {
            byte[] b = address.GetAddressBytes();
            return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
        }
    }
}
