// Stands in for the maker's licence server (the web service that checks a licence key and the
// e-mail address it was sold to). That server is not to be had here, so this stand-in answers
// every key check with a refusal: no key is ever accepted, and the trial and expiry rules of the
// programs stay in force.
using System;

namespace LicenceServer
{
    /// <summary>
    /// The licence server's answer to a key check.
    /// </summary>
    public enum KeyCheckAnswer
    {
        Refused = 0,
        Accepted = 1
    }

    /// <summary>
    /// The licence server as the programs reach it. Its address is a setting pointing at this
    /// machine; no remote address is called.
    /// </summary>
    public class cLicenceServer
    {
        /// <summary>Address of the server; it names this machine.</summary>
        public string ServerAddress { get; private set; }

        public cLicenceServer()
        {
            ServerAddress = "localhost";
        }

        public cLicenceServer(string strServerAddress)
        {
            ServerAddress = string.IsNullOrEmpty(strServerAddress) ? "localhost" : strServerAddress;
        }

        /// <summary>
        /// Checks a licence key for a product and the e-mail address given with it.
        /// The stand-in refuses every key.
        /// </summary>
        public KeyCheckAnswer CheckKey(string strProduct, string strKey, string strEmail, string strProductForRegistration)
        {
            return KeyCheckAnswer.Refused;
        }
    }
}
