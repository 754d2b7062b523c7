// Replacement for the support-reward server (Velrovo.Common.velrovoDoor_URL): keeps the coins owed per support id, answers the count to a check and clears it once paid, 0 for an unknown id.
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Servers
{
    public class SupportRewardServer : LocalServer
    {
        private readonly Dictionary<string, int> m_Owed;

        /// <summary>Listens with the coins owed to each support id.</summary>
        public SupportRewardServer(Dictionary<string, int> owed, int port = 0) : base(port)
        {
            m_Owed = new Dictionary<string, int>(owed);
        }

        /// <summary>The check posts the form fields "idx" (support id) and "gameid".</summary>
        protected override string Answer(HttpListenerRequest request)
        {
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream)) body = reader.ReadToEnd();
            string id = null;
            foreach (string pair in body.Split('&'))
            {
                string[] kv = pair.Split('=');
                if (kv.Length == 2 && WebUtility.UrlDecode(kv[0]) == "idx") id = WebUtility.UrlDecode(kv[1]);
            }

            if (id == null || !m_Owed.TryGetValue(id, out int coins)) return "0";
            m_Owed.Remove(id);
            return coins.ToString();
        }
    }
}
