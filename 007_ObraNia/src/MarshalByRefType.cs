/*
 * Shows in message boxes which application domain runs this code; since the class derives from
 * MarshalByRefObject, a caller in another domain reaches it through a proxy, so SomeMethod reports
 * the domain that created the object.
 */
using System;
using System.Data.OleDb;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using System.Threading;
using System.Security.Cryptography;
using ObraNia.Properties;
using System.Security.Cryptography.X509Certificates;
using System.Web.Script.Serialization;
using LORDEVOCommonCodes;


namespace ObraNia
{
    public class MarshalByRefType : MarshalByRefObject
    {
        public void SomeMethod(string callingDomainName)
        {
            // Setup of the domain running this object, not necessarily the caller's.
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            MessageBox.Show(setup.ApplicationName + Environment.NewLine +
                        setup.ApplicationBase + Environment.NewLine +
                        setup.ConfigurationFile);

            // Puts the caller's domain name beside the running domain's friendly name.
            MessageBox.Show("Calling from '{0}' to '{1}'." +
                      callingDomainName + Environment.NewLine +
                      System.Threading.Thread.GetDomain().FriendlyName);
        }
    }
}
